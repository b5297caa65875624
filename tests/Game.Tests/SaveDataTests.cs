/*
 * Checks the save layer through the files under dataPath. Values saved with the file flag are
 * written encrypted to a main file and an identical backup, but only once money or gold exists.
 * Loading reads them back and sets savePrefs. A corrupt or deleted main file falls back to the
 * backup, and a file without money or gold is not taken as good.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveDataTests : GameTest {
	string MainFile { get { return Path.Combine(dataPath, SaveLoadData.myfilename); } }
	string BackupFile { get { return Path.Combine(dataPath, SaveLoadData.myfilenamebackup); } }

	[Fact]
	public void FileModeWritesEncryptedFileAndBackupThenLoadSwitchesToPlayerPrefs() {
		SaveLoadData.saveString("name", "Ana");
		SaveLoadData.saveFloat("sens", 1.25f);
		SaveLoadData.saveInt("level", 3, true);
		Assert.False(File.Exists(MainFile)); // nothing is written before money or gold exists
		SaveLoadData.saveInt("money", 150, true);

		string saved = File.ReadAllText(MainFile);
		Assert.DoesNotContain("money", saved);
		// The decrypted text is a run of key;value= pairs. Floats are written with three decimals,
		// so 0.5f appears as 0.500 below.
		Assert.Contains("money;150=", SaveLoadData.Decrypt(saved));
		Assert.Equal(saved, File.ReadAllText(BackupFile));
		SaveLoadData.saveString("player", "Eva", true);
		SaveLoadData.saveFloat("volume", 0.5f, true);
		Assert.Contains("player;Eva=volume;0.500=", SaveLoadData.Decrypt(File.ReadAllText(MainFile)));

		// Emptying Datos drops the in-memory copy, so every value checked next has to come back
		// through load_from_file.
		SaveLoadData.Datos.Clear();
		SaveLoadData.load_from_file();
		Assert.Equal(1, PlayerPrefs.GetInt("savePrefs"));
		Assert.Equal(150, SaveLoadData.loadInt("money"));
		Assert.Equal(3, SaveLoadData.loadInt("level"));
		Assert.Equal(1.25f, SaveLoadData.loadFloat("sens", 0f));
		Assert.Equal("Ana", SaveLoadData.loadString("name", ""));
		Assert.NotEqual("Ana", PlayerPrefs.GetString("name")); // kept encrypted

		SaveLoadData.saveInt("money", 90);
		Assert.Equal(90, SaveLoadData.loadInt("money"));
		Assert.True(SaveLoadData.exist("money"));
		SaveLoadData.deleteKey("money");
		Assert.False(SaveLoadData.exist("money"));
		Assert.Equal(7, SaveLoadData.loadInt("money", 7));
	}

	[Fact]
	public void CorruptMainFileFallsBackToTheBackup() {
		SaveLoadData.saveString("name", "Ana");
		SaveLoadData.saveInt("gold", 12, true);
		SaveLoadData.saveInt("money", 340, true);
		File.WriteAllText(MainFile, "corrupt");
		for (int start = 0; start < 2; start++) { // the corrupt start, then a restart
			EngineHost.Reset();
			SaveLoadData.Datos.Clear();
			SaveLoadData.load_from_file();
			Assert.Equal(12, SaveLoadData.loadInt("gold"));
			Assert.Equal(340, SaveLoadData.loadInt("money"));
			Assert.Equal("Ana", SaveLoadData.loadString("name", ""));
		}

		// With the main file gone the backup is loaded, and a later save is what loads.
		File.Delete(MainFile);
		// Deleting playerprefs.json as well means the values asserted next cannot come from that
		// file.
		File.Delete(Path.Combine(dataPath, "playerprefs.json"));
		EngineHost.Reset();
		SaveLoadData.load_from_file();
		Assert.Equal(340, SaveLoadData.loadInt("money"));
		SaveLoadData.saveInt("money", 90);
		Assert.Equal(90, SaveLoadData.loadInt("money"));
	}

	[Fact]
	public void WithNoSaveFileTheDefaultsStandAndNothingIsLoaded() {
		SaveLoadData.load_from_file();
		// With no file, fileloaded stays false. loadInt without a default then gives 0.
		Assert.False(SaveLoadData.fileloaded);
		Assert.Equal(0, SaveLoadData.loadInt("money"));
		Assert.False(SaveLoadData.exist("money"));
		Assert.False(SaveLoadData.is_data_on_file_ok(SaveLoadData.myfilename));
	}

	[Fact]
	public void AFileWithoutMoneyOrGoldIsNotTakenAsGoodData() {
		SaveLoadData.checkpath();
		// The text is well formed and encrypted like a real save, so it is rejected only for
		// lacking money and gold keys.
		File.WriteAllText(MainFile, SaveLoadData.Encrypt("level;3="));
		Assert.False(SaveLoadData.is_data_on_file_ok(SaveLoadData.myfilename));
	}
}
