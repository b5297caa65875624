/*
 * Runs the local mission menu. On start it requests the server maps, reads the local map files and
 * lists each one as a cloned entry in a scroll area. Selecting an entry stores it here and in
 * ServerMaps.local_map_for_edit. The edit and play actions then load that map into LoadMission and
 * start loading LoadMission.scenename; create starts the same scene without loading a map.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ServerMapsRequest: MonoBehaviour {

	public tk2dUIScrollableArea scrollableArea;
	public GameObject mission_template;
	public Transform content_list;

	public List<ServerMaps.mapainfo> local_mapainfos;
	public List<localmission_info> localmission_infos;
	public ServerMaps.mapainfo local_mapainfo_selected;

	AsyncOperation async;

	// Use this for initialization
	void Start() {
		// The coroutine is started but not waited on, so the list below is built from
		// ServerMaps.local_maps without waiting for the server request to finish.
		StartCoroutine (ServerMaps.GetServerMaps());
		SaveMissions.checkpath ();
		LoadMission.load_regions_names ();
		ServerMaps.getFilesfromLocalFolder ();
		int id = 0;
		local_mapainfos = new List<ServerMaps.mapainfo> ();
		localmission_infos = new List<localmission_info> ();
		foreach (ServerMaps.mapainfo m in ServerMaps.local_maps) {
			Debug.Log("mapa local description:" + m.description);
			// Entries are placed 45 units apart along x from the template's position, in the order
			// of ServerMaps.local_maps.
			GameObject go = Instantiate (mission_template, mission_template.transform.position + new Vector3 (45 * id, 0, 0), Quaternion.identity) as GameObject;
			localmission_info inf = go.GetComponent<localmission_info>();
			inf.mymapainfo = m;
			inf.update_info();
			go.transform.parent = content_list;

			local_mapainfos.Add(m);
			localmission_infos.Add (inf);

			id++;
		}
		// The template is hidden only after cloning, so the clones stay active.
		mission_template.SetActive (false);
		// The scroll length grows by 11 per map plus 25; for example, 3 maps give 58.
		scrollableArea.ContentLength = ServerMaps.local_maps.Count * 11 + 25;

	}

	/// <summary>
	/// Clears the selection flag on every listed entry and refreshes each one. The flag on the
	/// chosen entry is not set here.
	/// </summary>
	public void select_local_map(ServerMaps.mapainfo mymapa){
		local_mapainfo_selected = mymapa;
		ServerMaps.local_map_for_edit = mymapa;
		foreach (localmission_info i in localmission_infos) {
			i.isselected = false;
			i.update_info();
		}
	}
	// Update is called once per frame
	void Update () {
	
	}

	void open_create_ui(){
		GameObject go = Instantiate(Resources.Load("Prefabs/ui_create_level")) as GameObject;
		if (go) {
		}
	}

	void open_download_ui(){
	}

	public void create_new_local_mission(){
		DeadHunter.MODE_LEVEL_LOCAL_EDITOR = true;
		Debug.Log ("create new local mission in:" + LoadMission.scenename);
		// Nothing is loaded into LoadMission before this load starts, so the scene starts from
		// whatever state LoadMission already holds.
		async = Application.LoadLevelAsync (LoadMission.scenename);

	}

	public void edit_local_mission(){
		// Does nothing until a map has been chosen through select_local_map.
		if(local_mapainfo_selected == null)return;
		DeadHunter.MODE_LEVEL_LOCAL_EDITOR = true;
		ServerMaps.newemptymission = false;

		// The selected file is loaded into LoadMission first; LoadMission.scenename is read only
		// after that call.
		ServerMaps.carga_local_mision_inLoadMission (local_mapainfo_selected.path,local_mapainfo_selected.region);
		async = Application.LoadLevelAsync (LoadMission.scenename);

	}

	public void play_local_mission(){
		if(local_mapainfo_selected == null)return;
		// Play differs from edit by setting the test-mission flag instead of the editor flag and
		// by leaving newemptymission unchanged.
		DeadHunter.MODE_TEST_LOCALMISSION = true;

		ServerMaps.carga_local_mision_inLoadMission (local_mapainfo_selected.path, local_mapainfo_selected.region);
		async = Application.LoadLevelAsync (LoadMission.scenename);

	}

	IEnumerator Load(){
		yield return async;
	}

	public void go_back(){
		Application.LoadLevel ("missions");
	}
}
