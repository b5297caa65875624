using System.IO;

public static class SaveMissions {
	// The mission folders under the path ServerMaps reads and writes local missions in.
	public static void checkpath() {
		ServerMaps.checkLocalPath();
		Directory.CreateDirectory(ServerMaps.filepath + "myLocalScenes");
		Directory.CreateDirectory(ServerMaps.filepath + "myDownloadedScenes");
	}

	// The bundled missions go to myLocalScenes under their names (region_type_number.txt), where the
	// mission editor opens them.
	public static void copyResourcesToDocuments() {
		checkpath();
		for (int region = 1; region <= DeadHunter.numero_regiones; region++)
			for (int type = 1; type <= 4; type++)
				for (int id = 1; ; id++) {
					string name = region + "_" + type + "_" + id;
					string text = LoadMission.texto_mision(name);
					if (text == null) break;
					File.WriteAllText(ServerMaps.filepath + "myLocalScenes/" + name + ".txt", text);
				}
	}
}
