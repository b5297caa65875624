/*
 * Both setters go through Encrypt and both getters through Decrypt, so SetInt stores an encrypted
 * decimal string while HasKey and DeleteKey act on PlayerPrefs directly. A missing key, or a value
 * that fails to decrypt, reads as an empty string, and GetInt then gives 0 because its TryParse
 * fails.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

// PlayerPrefs with the values encrypted (AES, a key bound to this device, a fresh IV per value);
// the keys stay plain, so PlayerPrefs.HasKey still finds them.
public static class EncryptedPlayerPrefs {
	private static readonly string privateKey = "PREFS_PLACEHOLDER";

	/// <summary>
	/// The 32-byte SHA-256 digest serves as an AES-256 key. Because it mixes in the device
	/// identifier, a value saved on another device fails to decrypt here and reads back as empty.
	/// </summary>
	static byte[] Key() {
		return SHA256.HashData(Encoding.UTF8.GetBytes(privateKey + SystemInfo.deviceUniqueIdentifier));
	}

	static string Encrypt(string value) {
		using (Aes aes = Aes.Create()) {
			aes.Key = Key();
			byte[] plain = Encoding.UTF8.GetBytes(value);
			// The stored text is Base64 of the 16-byte IV followed by the ciphertext; Decrypt
			// depends on this layout when it splits at byte 16.
			byte[] cipher = aes.EncryptCbc(plain, aes.IV);
			byte[] all = new byte[aes.IV.Length + cipher.Length];
			aes.IV.CopyTo(all, 0);
			cipher.CopyTo(all, aes.IV.Length);
			return Convert.ToBase64String(all);
		}
	}

	static string Decrypt(string value) {
		try {
			byte[] all = Convert.FromBase64String(value);
			using (Aes aes = Aes.Create()) {
				aes.Key = Key();
				return Encoding.UTF8.GetString(aes.DecryptCbc(all.AsSpan(16), all.AsSpan(0, 16)));
			}
		} catch (Exception) {
			Debug.Log("EncryptedPlayerPrefs: value cannot be decrypted");
			return string.Empty;
		}
	}

	public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(key); }
	public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
	public static void SetString(string key, string value) { PlayerPrefs.SetString(key, Encrypt(value)); }
	public static string GetString(string key) {
		if (!PlayerPrefs.HasKey(key)) return string.Empty;
		return Decrypt(PlayerPrefs.GetString(key));
	}
	public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

	public static int GetInt(string key) {
		int value = 0;
		int.TryParse(GetString(key), out value);
		return value;
	}
}
