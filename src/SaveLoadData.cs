/*
 * Stores game data as string key/value pairs, either in EncryptedPlayerPrefs or in the static
 * Datos dictionary, which is written to an encrypted file with a backup copy. The PlayerPrefs int
 * "savePrefs" picks the route: at 1, every save and load goes to EncryptedPlayerPrefs, and the
 * file routines return at once. load_from_file reads the main file, or the backup if that fails,
 * fills Datos, copies each pair into EncryptedPlayerPrefs and then sets the flag to 1.
 * save_to_file serializes Datos as "key;value=" pairs, encrypts them, writes the main file, reads
 * it back through is_data_on_file_ok, and only then overwrites the backup.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.IO;

public class SaveLoadData : MonoBehaviour {
	/// <summary>
	/// These three fields feed Encrypt and Decrypt. The key is derived from the device identifier
	/// plus passwordHash, with saltKey as salt, so a file written on one device decrypts only where
	/// SystemInfo.deviceUniqueIdentifier matches. vectorKey must yield 16 ASCII bytes, because it
	/// is used as the CBC IV.
	/// </summary>
	private static readonly string passwordHash = "PLACEHOLDER_PASS";
	private static readonly string saltKey = "SALT_KEY";
	private static readonly string vectorKey = "IV_PLACEHOLDER16";
	
	/// <summary>
	/// Keys and values must not contain ';' or '=', because those characters delimit the serialized
	/// pairs.
	/// </summary>
	public static Dictionary<string,string> Datos = new Dictionary<string, string>(); //si este archivo tiene errores se va y carga la copia backup
	/// <summary>
	/// Scratch dictionary for is_data_on_file_ok, so that checking a file never touches Datos.
	/// </summary>
	public static Dictionary<string,string> DatosCheck = new Dictionary<string, string>();
	public static bool fileloaded = false;
	
	/// <summary>
	/// Empty means not resolved yet; each file-touching method calls checkpath lazily.
	/// </summary>
	public static string filepath = string.Empty;
	public static string myfilename = "dhsaved.dat";
	public static string myfilenamebackup = "dhsaved_backup.dat";
	public static string myfilenametemp = "dhtemp.dat";
	
	/// <summary>
	/// Set by Decrypt and Encrypt on failure and read by the callers right after the call.
	/// </summary>
	public static bool ErrorFile = false;
	public static bool ErrorAlEncryptar = false;
	
	public static void checkpath() {
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) { //Para iOS y Android
			filepath = Application.persistentDataPath + "/";
		} else if (Application.platform == RuntimePlatform.WindowsPlayer) { //Para build de windows
			filepath = Application.dataPath + "/../DataPlayer/";
		}else{
			filepath = Application.dataPath + "/../DataPlayer/";
		}
	}

	/// <summary>
	/// Empties Datos and switches to prefs mode, so later saves bypass the file and load_from_file
	/// and save_to_file do nothing. Nothing already in PlayerPrefs is deleted.
	/// </summary>
	public static void resetall() {
		Debug.Log("RESETALL IN SAVELOADATA");
		Datos = new Dictionary<string,string>();
		PlayerPrefs.SetInt("savePrefs",1);
		
	}
	
	void Start() {
	}

	/// <summary>
	/// Counts lines in a string, not in a file: "a\nb" gives 2 and "" gives 0.
	/// </summary>
	private static int CountLinesInFile(String f)
    {
        int count = 0;
        using (StringReader r = new StringReader(f))
        {
            string line;
            while ((line = r.ReadLine()) != null)
            {
                count++;
            }
        }
        return count;
    }
	
	//-- SAVES y loas DATA
	public static float loadFloat(string key,float defaultvalue){
		// Chequeo si existe la key y que no tenga errores
		if(PlayerPrefs.HasKey(key)){
			float leer = 0f;
			float.TryParse(EncryptedPlayerPrefs.GetString(key), out leer);
			return leer;
		}
		
		// In prefs mode a key missing from PlayerPrefs yields the default, and Datos is never
		// consulted.
		if(PlayerPrefs.GetInt("savePrefs") == 1)
		{
			return defaultvalue;
		}
		
		if(filepath == string.Empty){
			checkpath();
		}
		
		if(Datos.ContainsKey(key)){
			return float.Parse(Datos[key]);
		}else{
			return defaultvalue;
		}
	}
	
	public static void saveFloat(string key,float value,bool savingtofile = false){
		if(PlayerPrefs.GetInt("savePrefs") == 1)
		{
			// Prefs mode stores three decimals, so 2.5 is saved as "2.500".
			string text = value.ToString("0.000");
			EncryptedPlayerPrefs.SetString(key, text);
			return;
		}
		
		if(filepath == string.Empty){
			checkpath();
		}
		
		if(Datos.ContainsKey(key)){
			Datos[key] = value + string.Empty;
		}else{
			string stvalue = value.ToString("0.000");
			Datos.Add(key,stvalue);
		}
		Debug.Log("saved " + key + " to: " + value);
		
		// Without savingtofile the change lives only in Datos until a later save_to_file.
		if(savingtofile){
			save_to_file();
		}
	}
	
	public static string loadString(string key,string defaultvalue){
		if(PlayerPrefs.HasKey(key)){
			return EncryptedPlayerPrefs.GetString(key);
		}
		
		if(PlayerPrefs.GetInt("savePrefs") == 1)
		{
			return defaultvalue;
		}
		if(filepath == string.Empty){
			checkpath();
		}
		
		if(Datos.ContainsKey(key)){
			return Datos[key];
		}else{
			return defaultvalue;
		}
	}
	
	public static void saveString(string key,string value,bool savingtofile = false){
		if(PlayerPrefs.GetInt("savePrefs") == 1)
		{
			EncryptedPlayerPrefs.SetString(key, value);
			Debug.Log("savePrefs Activado!. saveString");
			return;
		}
		
		if(filepath == string.Empty){
			checkpath();
		}
		
		if(Datos.ContainsKey(key)){
			Datos[key] = value;
		}else{
			Datos.Add(key,value);
		}
		
		if(savingtofile){
			save_to_file();
		}
	}
	
	public static void saveInt(string key,int value,bool savingtofile = false){
		if(PlayerPrefs.GetInt("savePrefs") == 1)
		{
			string intvalue = value + string.Empty;
			EncryptedPlayerPrefs.SetString(key, intvalue);
			return;
		}
		
		if(filepath == string.Empty){
			checkpath();
		}
		
		if(Datos.ContainsKey(key)){
			Datos[key] = value + string.Empty;
		}else{
			Datos.Add(key,string.Empty + value);
		}
		
		if(savingtofile){
			save_to_file();
		}
	}
	
	/// <summary>
	/// Adds to the stored value: stored 5 plus value 3 saves 8, and a missing key counts as 0. The
	/// result is never written to file here.
	/// </summary>
	public static void saveIntIncremental(string key,int value){
		saveInt(key,value + loadInt(key,0),false);
	}
	
	public static int loadInt(string key,int defaultvalue = 0){
		// Chequeo si existe la key y que no tenga errores
		if(PlayerPrefs.HasKey(key)){
			int leer = 0;
			int.TryParse(EncryptedPlayerPrefs.GetString(key), out leer);
			return leer;
		}
		
		if(PlayerPrefs.GetInt("savePrefs") == 1)
		{
			return defaultvalue;
		}
		
		if(filepath == string.Empty){
			checkpath();
		}
		
		if(Datos.ContainsKey(key)){
			return int.Parse(Datos[key]);
		}else{
			return defaultvalue;
		}
	}
	
	/// <summary>
	/// Returns true only when the file exists, decrypts if non-empty, and holds a "gold" or "money"
	/// key. An empty file parses to no pairs and so fails. Exceptions from reading or from a
	/// duplicate key are not caught here.
	/// </summary>
	public static bool is_data_on_file_ok(string myfilecheck) {
		if(filepath == string.Empty){
			checkpath();
		}
		
		string combinedpath = filepath + myfilecheck;
		bool exist = System.IO.File.Exists(combinedpath); //si el archivo existe
		if(!exist){
			return false;
		}
		
		//
		// DATA EXISTE !!!! CUATRO CASOS POSIBLES
		// (1) ARCHIVO ESTA VACIO ??? por algun motivo se creo y no se guardo en encriptado
		// (2) ARCHIVO NO CONTIENE DATA ESTA CORRUPTOOOOO  por algun motivo encripta contenido incorrecto
		// (3) ARCHIVO TIENE DATOS PERO CORRUPTO QUIZAS AL INTENTAR ACTUALIZAR algo salio mal
		// (4) ARCHIVO TIENE DATOS Y SE MOSTRARA CORRECTAMENTE
		//
		System.IO.StreamReader sr = new System.IO.StreamReader(combinedpath);
		string texto = sr.ReadToEnd();
		if(texto.Length > 0){
			texto = Decrypt(texto);
			if(ErrorFile){
				sr.Close();
				return false;
			}
		}
		
		DatosCheck.Clear();
		DatosCheck = new Dictionary<string,string>();
		// "gold;100=lvl;3=" splits into "gold;100", "lvl;3" and "". The trailing empty piece gives
		// one part and is skipped.
		string [] pairs = texto.Split('=');
		foreach(string s in pairs){
			string [] pair = s.Split(';');
			if(pair.Length == 2){
				DatosCheck.Add(pair[0],pair[1]);
			}
		}

		sr.Close();
		// The presence of one of these two keys is the only test of a usable save.
		if(DatosCheck.ContainsKey("gold") || DatosCheck.ContainsKey("money")){
			return true;
		}
		return false;
	}
	
	//
	// solo al principio de cargar se usa esta funcion
	public static void load_from_file() {
		if(PlayerPrefs.GetInt("savePrefs") == 1)
		{
			return;
		}
		
		if(filepath == string.Empty){
			checkpath();
		}
		
		string combinedpath = filepath + myfilename;
		
		if(!System.IO.File.Exists(combinedpath)) { 
			load_from_backupfile();
		}
		
		try	{
			System.IO.StreamReader sr = new System.IO.StreamReader(combinedpath);
			
			string texto = sr.ReadToEnd();
			// An empty main file leaves Datos and the flag unchanged but still marks fileloaded.
			if(texto.Length > 0){
				Datos = new Dictionary<string,string>();
				texto = Decrypt(texto);
				
				if(ErrorFile) {
					load_from_backupfile();
				}
				
				string [] pairs = texto.Split('=');
				foreach(string s in pairs){
					string [] pair = s.Split(';');
					
					if(pair.Length == 2){
						Datos.Add(pair[0],pair[1]);
						// Mirrors each pair into EncryptedPlayerPrefs, so the data survives the
						// mode switch just below.
						EncryptedPlayerPrefs.SetString(pair[0], pair[1]);
					}
				}
				// From here on, every load and save uses EncryptedPlayerPrefs.
				PlayerPrefs.SetInt("savePrefs", 1);
			}
			
			sr.Close();
			fileloaded = true;
		}catch(Exception) {
			//
			// no existe o hay un error y se carga del archivo backup
			load_from_backupfile();
		}
	}
	
	public static void load_from_backupfile() {
		if(filepath == string.Empty){
			checkpath();
		}
		
		string combinedpath = filepath + myfilenamebackup;
		if(System.IO.File.Exists(combinedpath)) { 
			Debug.Log("Archivo corrupto. Recuperando backup");
			
			System.IO.StreamReader sr = new System.IO.StreamReader(combinedpath);
			
			string texto = sr.ReadToEnd();
			if(texto.Length > 0){
				// Datos is replaced before decryption, so a failed decrypt returns with Datos
				// empty and the flag untouched.
				Datos = new Dictionary<string,string>();
				texto = Decrypt(texto);
				if(ErrorFile){
					sr.Close();
					return;
				}
				string [] pairs = texto.Split('=');
				foreach(string s in pairs){
					string [] pair = s.Split(';');
					if(pair.Length == 2){
						Datos.Add(pair[0],pair[1]);
						EncryptedPlayerPrefs.SetString(pair[0], pair[1]);
					}
				}
				PlayerPrefs.SetInt("savePrefs", 1);
				fileloaded = true;
			}
			sr.Close();
		}else{
			Debug.Log("Archivo backup no existe");
		}
	}
	
	/// <summary>
	/// Writes nothing in prefs mode, when Datos is empty, or when neither "money" nor "gold"
	/// exists. The last guard stops the file from being replaced by data that is_data_on_file_ok
	/// would reject.
	/// </summary>
	public static void save_to_file() {
		if(PlayerPrefs.GetInt("savePrefs") == 1)
		{
			return;
		}
		
		if(filepath == string.Empty){
			checkpath();
		}
		
		if(Datos.Keys.Count == 0){
			return;
		}
		
		if(!Datos.ContainsKey("money") && !Datos.ContainsKey("gold")){
			return;
		}
		
		string combineddatainformat = string.Empty;
		// Entries come in Dictionary enumeration order, each ending in '=', for example
		// "gold;100=lvl;3=".
		foreach(string valuekey in Datos.Keys){
			string combined = valuekey + ";"+Datos[valuekey] + "=";
			combineddatainformat = combineddatainformat + combined;
		}
		
		combineddatainformat = Encrypt(combineddatainformat);
		// On failure the previous files stay as they were.
		if(ErrorAlEncryptar) {
			return;
		}
		
		string combinedpath = filepath + myfilename;
		// StreamWriter truncates and overwrites the main file.
		System.IO.StreamWriter file = new System.IO.StreamWriter(combinedpath);
		file.Write(combineddatainformat);
		file.Close();
		
		//el controlador file es el que mantiene el write hasta que se cierra los stream
		// por eso al hacer write y tenerlo abierto no se puede checkear el archivo hasta ahi
		// q se cierra y se recarga
		
		bool arethingsok = is_data_on_file_ok(myfilename);
		// The backup is written only after the main file passes the check, so a bad write never
		// replaces a good backup.
		if(arethingsok){
			combinedpath = filepath + myfilenamebackup;
			System.IO.StreamWriter file2 = new System.IO.StreamWriter(combinedpath);
			file2.Write(combineddatainformat);
			file2.Close();
		}
	}
	
	/// <summary>
	/// In prefs mode with the key present, it deletes from EncryptedPlayerPrefs. Otherwise exist()
	/// decides, and in prefs mode that again checks PlayerPrefs, so Datos is changed only in file
	/// mode.
	/// </summary>
	public static void deleteKey(string key,bool savetofile = false){
		if(PlayerPrefs.GetInt("savePrefs") == 1 && PlayerPrefs.HasKey(key))
		{
			EncryptedPlayerPrefs.DeleteKey(key);
			return;
		}
		if(exist(key)){
			Datos.Remove(key);
			if(savetofile){
				save_to_file();
			}
		}
	}
	
	public static bool exist(string key){
		// In prefs mode the answer comes from plain PlayerPrefs.HasKey, not from Datos.
		if(PlayerPrefs.GetInt("savePrefs") == 1)
		{
			if(PlayerPrefs.HasKey(key))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		if(Datos.ContainsKey(key)){
			return true;
		}else{
			return false;
		}
	}
	
	//
	// PARA FUNCIONES DE CIFRADO
	//
	public static string Encrypt(string plainText) {
		ErrorAlEncryptar = false;
		
		// With DeadHunter.SAVEDATA_ENCRYPTED off, text passes through unchanged, and Decrypt
		// mirrors this.
		if(!DeadHunter.SAVEDATA_ENCRYPTED) {
			return plainText;
		}
		
		try {
			var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
			// Rfc2898DeriveBytes (PBKDF2) yields 32 bytes, giving a 256-bit Rijndael key with the
			// default 128-bit block.
			var keyBytes = new Rfc2898DeriveBytes(SystemInfo.deviceUniqueIdentifier + passwordHash, Encoding.ASCII.GetBytes(saltKey)).GetBytes(256 / 8);
	
			// Zeros padding fills with zero bytes up to a multiple of 16: 20 UTF-8 bytes become 32
			// cipher bytes, or 44 Base64 characters.
			var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.Zeros};
			var encryptor = symmetricKey.CreateEncryptor(keyBytes, Encoding.ASCII.GetBytes(vectorKey));
			byte[] cipherTextBytes;
	
			using (var memoryStream = new MemoryStream())
			{
				using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
				{
					cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
					cryptoStream.FlushFinalBlock();
					// Read after FlushFinalBlock so that the last padded block is included.
					cipherTextBytes = memoryStream.ToArray();
					cryptoStream.Close();
				}
				memoryStream.Close();
			}
			return System.Convert.ToBase64String(cipherTextBytes);
		} catch(Exception) {
			Debug.Log("Error al encryptar o codigo no puede ser encryptado");
			ErrorAlEncryptar = true;
			// Returns the plain input with the flag set; save_to_file checks the flag and skips
			// writing.
			return plainText;
		}
	}
	
	public static string Decrypt(string encryptedText) {
		if(!DeadHunter.SAVEDATA_ENCRYPTED) {
			return encryptedText;
		}
		
		ErrorFile = false;
		try	{
			byte [] cipherTextBytes = System.Convert.FromBase64String(encryptedText);
			var keyBytes = new Rfc2898DeriveBytes(SystemInfo.deviceUniqueIdentifier + passwordHash, Encoding.ASCII.GetBytes(saltKey)).GetBytes(256 / 8);
			// PaddingMode.None keeps the zero fill bytes that Encrypt added, and TrimEnd below
			// strips them.
			var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.None};
			var decryptor = symmetricKey.CreateDecryptor(keyBytes, Encoding.ASCII.GetBytes(vectorKey));
			var memoryStream = new MemoryStream(cipherTextBytes);
			var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
			// Plaintext can never be longer than the ciphertext, so that length is enough for the
			// buffer.
			byte[] plainTextBytes = new byte[cipherTextBytes.Length];
			
			var decryptedByteCount = cryptoStream.Read(plainTextBytes, 0 , plainTextBytes.Length);
			memoryStream.Close();
			cryptoStream.Close();
			// A 20-byte text padded to 32 bytes decrypts to 32 bytes, and its 12 trailing '\0'
			// characters are trimmed.
			string unicodeText = Encoding.UTF8.GetString(plainTextBytes,0,decryptedByteCount).TrimEnd("\0".ToCharArray());

			return unicodeText;
		} catch(Exception) {
			Debug.Log("Error en decryptar o codigo no puede ser decryptado");
			// Returns the input unchanged with ErrorFile set, and each caller checks the flag
			// before parsing.
			ErrorFile = true;
			return encryptedText;
		}
	}
}
