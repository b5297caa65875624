/*
 * Keeps mission maps in three places: a list fetched from a web server, text files under a
 * per-platform folder, and the static fields of LoadMission. checkLocalPath sets the shared
 * filepath that the file methods build on. To save a mission, call reset_local_lines, then
 * local_add_line_1 and local_add_line_2, then local_add_line_zombie once per person, then
 * save_local_mission. get_local_mission_info and carga_local_mision_inLoadMission read that
 * label;value layout back by fixed field indices, and UploadLevel and DownloadLevel move single
 * files between the local folders and the server.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;


public class ServerMaps : MonoBehaviour
{
	/// <summary>
	/// Replaced by an empty list at the start of each GetServerMaps call, so it stays empty when
	/// the request fails.
	/// </summary>
	public static List<mapainfo>server_maps;
	/// <summary>
	/// Null until checkLocalPath runs. Every file method here calls checkLocalPath first, and the
	/// stored path always ends with a slash.
	/// </summary>
	public static string filepath=null;
	public static List<string>filesFromPath;

	public static List<mapainfo>local_maps;
	public static mapainfo local_map_for_edit;
	public static string local_line1;
	public static string local_line2;
	/// <summary>
	/// One saved line per person. It is null until reset_local_lines runs, so local_add_line_zombie
	/// and save_local_mission need that call first.
	/// </summary>
	public static List<string>local_lines_zombies;
	public static bool newemptymission;

	/// <summary>
	/// Summary of one map. Server entries fill only id, id_user, description, path and region, so
	/// difficult and zombies stay 0 for them; local files fill all seven fields.
	/// </summary>
	public class mapainfo
	{
		public string id;
		public string id_user;
		public string description;
		public string path;
		public int region;
		public int difficult;
		public int zombies;

	}
	/// <summary>
	/// Expects records separated by ';', each with five ',' separated fields. Any record with
	/// another field count is skipped, including the empty piece after a trailing ';'. For example,
	/// "7,3,Night,maps/7,2;" yields one map with region 2. A non-numeric region makes int.Parse
	/// throw, which ends the coroutine.
	/// </summary>
	public static IEnumerator GetServerMaps()
	{
		Debug.Log("Requesting list maps from server...");
		server_maps=new List<ServerMaps.mapainfo>();
		string myurl="http://maps.example/zhunter/zhunter_get.php";
		WWW w = new WWW(myurl);
		yield return w;
		if (w.error!=null) {
			Debug.Log("No se ha conectado");
		}else{		
			string[] entries = w.text.Split(';');
			
			foreach(string line in entries){			
				string[] dataline = line.Split(',');
				if(dataline.Length==5){
					mapainfo newmap=new mapainfo();
					newmap.id=dataline[0];
					newmap.id_user=dataline[1];
					newmap.description=dataline[2];
					newmap.path=dataline[3];
					newmap.region=int.Parse(dataline[4]);
					server_maps.Add(newmap);

				}
			}
			
			Debug.Log("se han recuperado "+server_maps.Count+" mapas del servidor");
		}

	}
	/// <summary>
	/// Posts the local mission file as a multipart form. After a successful post it waits five
	/// seconds and fetches the file back from the levels folder, printing whether it came back
	/// non-empty. All outcomes are only printed.
	/// </summary>
	public static IEnumerator UploadLevel(string filename)
	{
		checkLocalPath();
		
		string fullnameeditor=filepath+"myLocalScenes/"+filename+".txt";
		
		StreamReader st = new StreamReader(fullnameeditor);
		byte[] levelData = System.Text.Encoding.UTF8.GetBytes(st.ReadToEnd());
		st.Close();
		
		
		WWWForm form = new WWWForm();
		
		print("form created ");
		
		form.AddField("action", "level upload"); 
		form.AddField("file", "file");
		
		// The file content is sent under the form field "file" with the name filename.txt,
		// alongside the text field of the same name added above.
		form.AddBinaryData("file", levelData, filename+".txt", "text/txt");
		print("binary data added ");
		WWW w = new WWW("http://maps.example/zhunter/uploader_simple", form);
		
		print("www created");
		yield return w;
		print("after yield w");
		if (w.error != null)
		{
			print("error");
			print(w.error);
		}		
		else {
			// isDone is already true when the yield returns, so this branch runs whenever there is
			// no error.
			if(w.uploadProgress==1 || w.isDone==true){
				yield return new WaitForSeconds(5);
				WWW w2 = new WWW("http://maps.example/zhunter/levels/"+filename+".txt");
				yield return w2;
				if (w2.error != null)
				{
					print("error 2");
					print(w2.error);
				}else{
					
					if(w2.text!=null && w2.text!=string.Empty)
					{
						print("Level File "+filename+" exist");
					}else{
						print("Level File "+filename+" is Empty");
					}				
				}
				
			}
			
		}
	}
	
	/// <summary>
	/// Saves a server level into myDownloadedScenes under the same name. Names that resolve outside
	/// that folder, and files that already exist locally, are skipped.
	/// </summary>
	public static IEnumerator DownloadLevel(string filename)
	{
		checkLocalPath();
		
		string localfile=filepath+"myDownloadedScenes/"+filename+".txt";
		
		// Both paths are made absolute before comparing. A name such as "../x" resolves beside the
		// folder rather than inside it, so it fails the prefix check and stops the coroutine.
		string downloadFolder=Path.GetFullPath(filepath+"myDownloadedScenes/");
		if(!Path.GetFullPath(localfile).StartsWith(downloadFolder, System.StringComparison.Ordinal))
		{
			Debug.Log("Nombre de archivo no valido: " + filename);
			yield break;
		}
		
		if(System.IO.File.Exists(localfile))
		{
			Debug.Log("El archivo que quiere descargar ya existe en local");
			yield break;
			
		}
		
		string myurl="http://maps.example/zhunter/levels/"+filename+".txt";
		Debug.Log("Downloading Web Map: " + myurl);
		
		WWW w = new WWW(myurl);
		
		yield return w;
		
		if(w.error != null)
		{
			Debug.Log("Error attempting to load scene server txt: " +w.error);
		}
		
		else
		{
			// Writes the response bytes unchanged. File.WriteAllBytes does not create folders, so
			// myDownloadedScenes must already exist.
			System.IO.File.WriteAllBytes(localfile,w.bytes);
			Debug.Log("Downloaded Succesfully: " + localfile);
			
			
		}
		
	}
	/// <summary>
	/// Chooses the base folder: the persistent data folder on iOS and Android, the data folder on
	/// Windows players, and its Resources subfolder on every other platform, including the editor.
	/// </summary>
	public static void checkLocalPath()
	{
		//check platform
		if(Application.platform==RuntimePlatform.IPhonePlayer ||Application.platform==RuntimePlatform.Android){
			// Mobile platform
			filepath = Application.persistentDataPath + "/"; 
		}else if(Application.platform==RuntimePlatform.WindowsPlayer){			
			filepath=Application.dataPath + "/";	
			
			
		}else //other OS include "Resources" folder
		{
			filepath=Application.dataPath + "/Resources/";	
			
			
		}
	}
	/// <summary>
	/// Rebuilds filesFromPath and local_maps from the .txt files in myLocalScenes, in the same
	/// order, creating the folder first if it is absent.
	/// </summary>
	public static void getFilesfromLocalFolder()
	{
		
		checkLocalPath();
		
		filesFromPath = new List<string>();
		filesFromPath.Clear();
		local_maps=new List<mapainfo>();
		string localfolder = filepath + "myLocalScenes/";
		
		
		DirectoryInfo dir = new DirectoryInfo(localfolder);
		
		
		if(!Directory.Exists(localfolder))
		{
			Debug.Log("creado directorio:"+localfolder);
			System.IO.Directory.CreateDirectory(localfolder);
			
		}
		
		
		if (System.IO.Directory.Exists(localfolder)) { 
			
			
			FileInfo[] info = dir.GetFiles("*.txt");	
			
			// If no files are found
			if (info.Length == 0)
			{ 
				// An empty folder returns here with both lists empty rather than null.
				Debug.Log("no hay ficheros!!");
				return;
			}
			
			foreach (FileInfo f in info)
			{ 
				Debug.Log("file "+f.Name);	
				filesFromPath.Add(f.Name);		
				
				// Each file's first line is parsed here, so one malformed file throws out of this
				// method and leaves the lists partly filled.
				local_maps.Add(get_local_mission_info(f.Name));

			}
		}else{
			Debug.Log("no hay directorio!!");	
			return;				
		}
		
		
	}
	/// <summary>
	/// Reads only the first line of a file. Unlike the other methods, which append .txt,
	/// manualfilename must already include the extension. Values follow their labels as written by
	/// local_add_line_1: 1 id, 3 id_user, 5 description, 7 path, 9 region, 11 difficult, 13
	/// zombies. A ';' inside the description shifts every later index.
	/// </summary>
	public static mapainfo get_local_mission_info(string manualfilename)
	{
		checkLocalPath();
		mapainfo newmapa=new mapainfo();
		string fullnameeditor=filepath+"myLocalScenes/"+manualfilename;
		
		StreamReader myFile = new StreamReader(fullnameeditor); 
		using(myFile)
		{        	
			string line=null;
			// An empty file gives a null line here, and Split then throws.
			line=myFile.ReadLine();
			string[] dataline=line.Split(';');
			newmapa.id=dataline[1];
			newmapa.id_user=dataline[3];
			newmapa.description=dataline[5];	
			newmapa.path=dataline[7];
			newmapa.region=int.Parse(dataline[9]);
			newmapa.difficult=int.Parse(dataline[11]);
			newmapa.zombies=int.Parse(dataline[13]);
			
		}  
		myFile.Close();
		return newmapa;
		
	}
	
	public static void carga_local_mision_inLoadMission(string manualfilename, int numregion)
	{
		checkLocalPath();
		
		string fullnameeditor=filepath+"myLocalScenes/"+manualfilename+".txt";
		
		Debug.Log("carga local:"+fullnameeditor);
		
		
		// The reader is opened before the reset, so a missing file throws before LoadMission is
		// changed.
		StreamReader myFile = new StreamReader(fullnameeditor);
		LoadMission.number_mission=1;
		int cont=0;
		LoadMission.mission_map=0;
		LoadMission.mission_id=0;
		LoadMission.mission_type=0;
		LoadMission.mission_daytext=string.Empty;
		LoadMission.mission_description=string.Empty;
		LoadMission.mission_reward=0;
		LoadMission.mission_recomended_power=0;
		LoadMission.mission_recomended_stability=0;
		LoadMission.mission_recomended_zoom=0;
		LoadMission.mission_recomended_capacity=0;
		LoadMission.mission_zombies_objetive=0;
		LoadMission.mission_recomended_infrared=0;
		LoadMission.human_died_permitted=0;

		LoadMission.unblock_next_type=0;
		LoadMission.unblock_next_map=0;
		LoadMission.initialposXoffset=0;
		LoadMission.initialrotation=Vector3.zero;
		LoadMission.SpawnPlayerID=0;
		LoadMission.aumento_rank=0;
		LoadMission.mission_recomended_obligatorio=0;
		
		LoadMission.person_initial_position=new List<int>();
		LoadMission.person_objetive_position=new List<int>();
		LoadMission.waypoint_intermedio_1=new List<int>();
		LoadMission.waypoint_intermedio_2=new List<int>();
		LoadMission.waypoint_intermedio_3=new List<int>();
		LoadMission.person_initial_rotation=new List<float>();
		LoadMission.person_type_human=new List<int>();
		LoadMission.person_initial_animation_id=new List<int>();
		LoadMission.person_cuerpo=new List<int>();
		LoadMission.is_objetive=new List<int>();
		
		LoadMission.initial_speed=new List<float>();
		LoadMission.start_to_up=new List<float>();
		LoadMission.start_to_walk=new List<float>();
		LoadMission.waittimes0=new List<float>();
		LoadMission.waittimes1=new List<float>();
		LoadMission.waittimes2=new List<float>();
		LoadMission.armamento_especifico=false;
		LoadMission.temporal_arma_cedida_id=0;
		LoadMission.temporal_level_power_arma_cedida=0;
		LoadMission.temporal_level_capacity_arma_cedida=0;
		LoadMission.temporal_level_stability_arma_cedida=0;
		LoadMission.temporal_level_zoom_arma_cedida=0;
		
		using(myFile)
		{        	
			string line;
			while((line=myFile.ReadLine())!= null)
			{
				string[] dataline=line.Split(';');
				switch(cont)
				{
					case 0:
						// Header indices follow local_add_line_1: id at 1, region at 9 becomes the
						// map, difficult at 11 becomes the recommended power, then zombies at 13,
						// humans_permitted at 15 and weather at 17. For example, region 2 and
						// difficult 3 give mission_map 2 and power 3.
						LoadMission.mission_map=int.Parse(dataline[9]);
						LoadMission.mission_id=int.Parse(dataline[1]);
						LoadMission.mission_type=5;	// exception!!! local mission!!!		
						LoadMission.mission_daytext="1";
						LoadMission.mission_description=dataline[5];
						LoadMission.mission_reward=0;
						LoadMission.mission_recomended_power=float.Parse(dataline[11]);
						LoadMission.mission_recomended_stability=0;
						LoadMission.mission_recomended_zoom=0;
						LoadMission.mission_recomended_capacity=0;
						LoadMission.mission_recomended_infrared=0;
						LoadMission.aumento_rank=0;
				LoadMission.mission_recomended_obligatorio=0;
				LoadMission.mission_zombies_objetive=int.Parse(dataline[13]);
				LoadMission.human_died_permitted=int.Parse(dataline[15]);
				LoadMission.unblock_next_type=0;
				LoadMission.unblock_next_map=0;
				// Regions 1 to 4 select a scene name. Any other value leaves scenename as it was,
				// since it is not reset above.
				switch(LoadMission.mission_map)
				{
					case 1:
						LoadMission.scenename=("room");					
						break;
						
					case 2:
						LoadMission.scenename=("room2");	
						break;
						
					case 3:
						LoadMission.scenename=("room3");	
						break;
				case 4:
					LoadMission.scenename="room4";
					break;
						
						
				}
				LoadMission.weather=dataline[17];
				
						break;
					case 1:
						// Spawn line from local_add_line_2: the offset at 1, the rotation's x, y
						// and z at 3, 4 and 5 under one label, and the player spawn id at 7.
						LoadMission.initialposXoffset=float.Parse(dataline[1]);
						LoadMission.initialrotation=new Vector3(float.Parse(dataline[3]),float.Parse(dataline[4]),float.Parse(dataline[5]));
						LoadMission.SpawnPlayerID=int.Parse(dataline[7]);
						break;
					default:
						
						// Each person line adds one entry to each of these lists, so index k
						// describes the same person in all of them. The three waypoints (5, 6, 7)
						// and the three wait times (25, 26, 27) share one label each; every other
						// value sits right after its own label.
						LoadMission.person_initial_position.Add(int.Parse(dataline[1]));
						LoadMission.person_objetive_position.Add(int.Parse(dataline[3]));
						LoadMission.waypoint_intermedio_1.Add(int.Parse(dataline[5]));
						LoadMission.waypoint_intermedio_2.Add(int.Parse(dataline[6]));
						LoadMission.waypoint_intermedio_3.Add(int.Parse(dataline[7]));
						LoadMission.person_initial_rotation.Add(float.Parse(dataline[9]));
						LoadMission.person_type_human.Add(int.Parse(dataline[11]));
						LoadMission.is_objetive.Add(int.Parse(dataline[13]));
						LoadMission.person_initial_animation_id.Add(int.Parse(dataline[15]));
						LoadMission.person_cuerpo.Add(int.Parse(dataline[17]));
						
						LoadMission.initial_speed.Add(float.Parse(dataline[19]));
						LoadMission.start_to_up.Add(float.Parse(dataline[21]));
						LoadMission.start_to_walk.Add(float.Parse(dataline[23]));
						LoadMission.waittimes0.Add(float.Parse(dataline[25]));
						LoadMission.waittimes1.Add(float.Parse(dataline[26]));
						LoadMission.waittimes2.Add(float.Parse(dataline[27]));
						break;
				}
				cont++;
			}  
				
		}  
		myFile.Close();
		
	}
	
	
	/// <summary>
	/// Sets up LoadMission for a new mission without a file. It does the same reset as loading,
	/// then takes numregion as the map and difficultad as the recommended power, with sunny weather
	/// and no persons.
	/// </summary>
	public static void create_empty_local_mision(string missiondescription, int numregion, int difficultad)
	{
		
		
		newemptymission=true;
		LoadMission.number_mission=1;
		LoadMission.mission_map=0;
		LoadMission.mission_id=0;
		LoadMission.mission_type=0;
		LoadMission.mission_daytext=string.Empty;
		LoadMission.mission_description=string.Empty;
		LoadMission.mission_reward=0;
		LoadMission.mission_recomended_power=0;
		LoadMission.mission_recomended_stability=0;
		LoadMission.mission_recomended_zoom=0;
		LoadMission.mission_recomended_capacity=0;
		LoadMission.mission_zombies_objetive=0;
		LoadMission.mission_recomended_infrared=0;
		LoadMission.human_died_permitted=0;
		
		LoadMission.unblock_next_type=0;
		LoadMission.unblock_next_map=0;
		LoadMission.initialposXoffset=0;
		LoadMission.initialrotation=Vector3.zero;
		LoadMission.SpawnPlayerID=0;
		LoadMission.aumento_rank=0;
		LoadMission.mission_recomended_obligatorio=0;
		
		LoadMission.person_initial_position=new List<int>();
		LoadMission.person_objetive_position=new List<int>();
		LoadMission.waypoint_intermedio_1=new List<int>();
		LoadMission.waypoint_intermedio_2=new List<int>();
		LoadMission.waypoint_intermedio_3=new List<int>();
		LoadMission.person_initial_rotation=new List<float>();
		LoadMission.person_type_human=new List<int>();
		LoadMission.person_initial_animation_id=new List<int>();
		LoadMission.person_cuerpo=new List<int>();
		LoadMission.is_objetive=new List<int>();
		
		LoadMission.initial_speed=new List<float>();
		LoadMission.start_to_up=new List<float>();
		LoadMission.start_to_walk=new List<float>();
		LoadMission.waittimes0=new List<float>();
		LoadMission.waittimes1=new List<float>();
		LoadMission.waittimes2=new List<float>();
		LoadMission.armamento_especifico=false;
		LoadMission.temporal_arma_cedida_id=0;
		LoadMission.temporal_level_power_arma_cedida=0;
		LoadMission.temporal_level_capacity_arma_cedida=0;
		LoadMission.temporal_level_stability_arma_cedida=0;
		LoadMission.temporal_level_zoom_arma_cedida=0;
		LoadMission.mission_map=numregion;
		LoadMission.mission_type=5;	// exception!!! local mission!!!		
		LoadMission.mission_daytext="1";
		LoadMission.mission_description=missiondescription;
		LoadMission.mission_reward=0;
		LoadMission.mission_recomended_power=difficultad;
		LoadMission.mission_recomended_stability=0;
		LoadMission.mission_recomended_zoom=0;
		LoadMission.mission_recomended_capacity=0;
		LoadMission.mission_recomended_infrared=0;
		LoadMission.aumento_rank=0;
		LoadMission.mission_recomended_obligatorio=0;
		LoadMission.unblock_next_type=0;
		LoadMission.unblock_next_map=0;
		switch(LoadMission.mission_map)
		{
			case 1:
				LoadMission.scenename=("room");					
				break;
				
			case 2:
				LoadMission.scenename=("room2");	
				break;
				
			case 3:
				LoadMission.scenename=("room3");	
				break;
		case 4:
			LoadMission.scenename="room4";
			break;
				
				
		}
		LoadMission.weather="sunny";
	}
	
	
	
	
	/// <summary>
	/// Starts a new set of save lines. The header and spawn lines become empty strings, so saving
	/// without the add calls writes two blank lines.
	/// </summary>
	public static void reset_local_lines()
	{
		local_lines_zombies=new List<string>();
		local_lines_zombies.Clear();
		local_line1=string.Empty;
		local_line2=string.Empty;
	}
	
	public static void local_add_line_1(string id_mission, 
	                                    string id_user, string description, 
	                                    string path,int region,int difficult, int zombies, int humans_permitted, string weather,
	                                    int controlversion)
	{
		// Writes each value after its label, all joined by ';', so values land at odd indices. For
		// example, id 7, user 3 and description Night give "id;7;id_user;3;description;Night;...".
		local_line1="id;"+id_mission+";"+
			"id_user;"+id_user+";"+
				"description;"+description+";"+
					"path;"+path+";"+
					"region;"+region+";"+
						"difficult;"+difficult+";"+
							"zombies;"+zombies+";"+
								"humans_permitted;"+humans_permitted+";"+
									"weather;"+weather+";"+
			"controlversion;"+controlversion;
		
	}
	
	public static void local_add_line_2(float posOffset, Vector3 rotation, int posplayerid)
	{
		// The three rotation components follow a single label, so this line has eight fields, with
		// the spawn id last at index 7.
		local_line2="posOffset;"+posOffset+";rotation;"+rotation.x+";"+rotation.y+";"+rotation.z+";posplayerid;"+posplayerid;
	}
	
	public static void local_add_line_zombie(int initialpositionid, int objetive,
	                                         int i1,int i2,int i3,
	                                         float irotation,int typehuman,int isobj,int ianimation,
	                                         int body,float initial_speed,
	                                         float startup,float starttowalk,
	                                         float wait1,float wait2, float wait3)
	{
		// Produces 28 fields, and the reader takes values from indices 1 through 27. The field
		// order here and in carga_local_mision_inLoadMission must change together.
		string line="initialpositionid;"+initialpositionid+";objetiveposition;"+objetive+";"+
			"intermedio_points;"+i1+";"+i2+";"+i3+";"+
			"initial_rotation;"+irotation+";"+
				"typehuman;"+typehuman+";"+
					"isobjetive;"+isobj+";"+
						"initial_animation;"+ianimation+";"+
							"body;"+body+";"+
			"initial_speed;"+initial_speed+";"+
				"startUp;"+startup+";starttowalk;"+starttowalk+";"+
					"waittimes;"+wait1+";"+wait2+";"+wait3;
		
		local_lines_zombies.Add(line);
		
	}
	
	/// <summary>
	/// Writes the header, the spawn line, then one line per person to myLocalScenes/filename.txt,
	/// replacing any existing file; the log message is the only notice of an overwrite.
	/// </summary>
	public static void save_local_mission(string filename)
	{
		checkLocalPath();	
		
		
		string fullnameeditor=filepath+"myLocalScenes/"+filename+".txt";
		
		if(System.IO.File.Exists(fullnameeditor))
		{
			Debug.Log("el archivo ya existe!, se sobreescribirá");
		}
		
		
		StreamWriter sw = new StreamWriter(fullnameeditor);

		sw.WriteLine(local_line1);
		sw.WriteLine(local_line2);
		for(int i=0;i<local_lines_zombies.Count;i++)
		{
			// The last person line is written without a line break. With no persons, the file ends
			// after the spawn line's break.
			if(i<local_lines_zombies.Count-1)
			{
				sw.WriteLine(local_lines_zombies[i]);
			}else{
				sw.Write(local_lines_zombies[i]);
			}
		}
		
		sw.Close();
	}
	
	
	
	
	
	
	
	
	
	
}
