/*
 * Draws a minimap. On first activation it clones one marker per zombie, human and box under the
 * player marker. Then every 0.6 seconds it moves each marker to the target's offset from the
 * player, scaled by a factor that depends on the map. Marker lists match the createmutantes lists
 * and the boxhelp array by index, so those must keep the order they had when Starting ran.
 */
using UnityEngine;
using System.Collections.Generic;

public class RadarControl : MonoBehaviour {
	createmutantes mycreatemutantes;
	AutoFireCS myautofire;

	Transform tr_player;
	public Transform tr_player_mark;
	public GameObject zombie_mark_template;
	List<GameObject> tr_zombies_mark;
	public GameObject caja_mark_template;
	boxhelp[] tr_cajas;
	public GameObject human_mark_template;
	List<GameObject> tr_human_mark;
	List<GameObject> tr_cajas_mark;

	List<tk2dRadar> mytkradars;

	bool started = false;

	/// <summary>
	/// This is the world-to-radar scale: one world unit on x or z moves a marker by this many local
	/// units. Starting sets it for each map.
	/// </summary>
	float multiplierlejania = 0.0025f;

	public GameObject tr_map;

	public GameObject map1;
	public GameObject map2;
	public GameObject map3;
	public GameObject map4;

	/// <summary>
	/// Starting runs only on the first activarRadar call, so the spawned people and boxes must
	/// already exist by then.
	/// </summary>
	void Starting()
	{
        started = true;
        mycreatemutantes = FindObjectOfType<createmutantes>();
		myautofire = FindObjectOfType<AutoFireCS>();
		if(myautofire){	tr_player = myautofire.player;}

		mytkradars = new List<tk2dRadar>();
		tr_zombies_mark = new List<GameObject>();
		// One zombie marker is made per zombie plus one per human. This gives spare markers that
		// radar hides whenever zombiestr is shorter than the marker list.
		for (int a=0; a<mycreatemutantes.zombiestr.Count + mycreatemutantes.humanstr.Count; a++) {
			GameObject tr_zombie_mark = Instantiate(zombie_mark_template, tr_player_mark.position, tr_player_mark.rotation) as GameObject;
			tr_zombie_mark.transform.parent = tr_player_mark.transform;
			tr_zombies_mark.Add(tr_zombie_mark);

			tk2dRadar radar = tr_zombie_mark.GetComponent<tk2dRadar>();
			if(radar){
				mytkradars.Add(radar);
			}
		}
		// The template is hidden only after cloning, so the clones made above stay active while
		// the template itself never appears on the radar.
		zombie_mark_template.SetActive(false);
		tr_human_mark = new List<GameObject>();
		for (int a=0; a<mycreatemutantes.humanstr.Count; a++) {
			GameObject tr_human_default = Instantiate(human_mark_template, tr_player_mark.position, tr_player_mark.rotation) as GameObject;
			tr_human_default.transform.parent = tr_player_mark.transform;
			tr_human_mark.Add(tr_human_default);

			tk2dRadar radar = tr_human_default.GetComponent<tk2dRadar>();
			if(radar){
				mytkradars.Add(radar);
			}
		}
		human_mark_template.SetActive(false);
        
            // Boxes are collected once here, so a box created later gets no marker.
            tr_cajas = FindObjectsOfType<boxhelp> ();
		tr_cajas_mark = new List<GameObject> ();
		for (int a=0; a<tr_cajas.Length; a++) {
			GameObject tr_caja_mark = Instantiate(caja_mark_template, tr_player_mark.position, tr_player_mark.rotation) as GameObject;
			tr_caja_mark.transform.parent = tr_player_mark.transform;
			tr_cajas_mark.Add(tr_caja_mark);

			tk2dRadar radar = tr_caja_mark.GetComponent<tk2dRadar>();
			if(radar){
				mytkradars.Add(radar);
			}
		}
		caja_mark_template.SetActive(false);

		// Maps 2 to 4 use smaller scales. Any other map number keeps the default scale and turns
		// on no map image.
		switch (LoadMission.mission_map) {
		case 1:
			multiplierlejania = 0.0025f;
			map1.SetActive(true);
			break;
		case 2:
			multiplierlejania = 0.0021f;
			map2.SetActive(true);
			break;
		case 3:
			multiplierlejania = 0.0020f;
			map3.SetActive(true);
			break;
		case 4:
			multiplierlejania = 0.0020f;
			map4.SetActive(true);
			break;
		default:
			multiplierlejania = 0.0025f;
			break;
		}

	}

	public void activarRadar(){
		if (!started) {
			Starting ();
		}
		// The first radar pass runs 0.6 seconds after activation and then repeats every 0.6
		// seconds until desactivarRadar cancels it.
		InvokeRepeating ("radar", 0.6f, 0.6f);
		foreach (tk2dRadar r in mytkradars) {
			r.startParpadeo();
		}
	}
	
	public void desactivarRadar(){
            // Only the position updates stop; the markers keep their last positions and active
            // state.
            CancelInvoke ("radar");
	}

	private void radar(){
		for (int a=0; a<mycreatemutantes.zombiestr.Count; a++) {
			if (!mycreatemutantes.zombiesPersonControl [a].isdead) {
				// The offset is player minus target. For example, a zombie 100 units along +x from
				// the player on map 1 gives pos_dif.x = -100, so its marker sits at local x =
				// -0.25. The z value is negated when it becomes the marker's y.
				Vector3 pos_dif = tr_player.position - mycreatemutantes.zombiestr [a].position;
				tr_zombies_mark [a].SetActive (true);
				tr_zombies_mark [a].transform.localPosition = new Vector3 (pos_dif.x * multiplierlejania, -1 * pos_dif.z * multiplierlejania, 0); //1px= 0.0025 metros
			} else {
				tr_zombies_mark [a].SetActive (false);
			}
		}
		// Spare markers beyond the current zombie count are hidden so they don't show stale
		// positions.
		if (tr_zombies_mark.Count > mycreatemutantes.zombiestr.Count) {
			for (int a=mycreatemutantes.zombiestr.Count; a<tr_zombies_mark.Count; a++) {
				if (tr_zombies_mark [a].activeSelf) {
					tr_zombies_mark [a].SetActive (false);
				}
			}
		}
		for (int a=0; a<mycreatemutantes.humanstr.Count; a++) {
			if (!mycreatemutantes.humanPersonControl [a].isdead) {
				Vector3 pos_dif = tr_player.position - mycreatemutantes.humanstr [a].position;
				tr_human_mark [a].SetActive (true);
				tr_human_mark [a].transform.localPosition = new Vector3 (pos_dif.x * multiplierlejania, -1 * pos_dif.z * multiplierlejania, 0);
			} else {
				tr_human_mark [a].SetActive (false);
			}
		}

		for (int a=0; a<tr_cajas.Length; a++) {
			Vector3 pos_dif = tr_player.position - tr_cajas[a].transform.position;
			// Box markers are repositioned on every pass, even while hidden, so they reappear in
			// the right place when the box becomes active again.
			if(tr_cajas[a].isActive){
				tr_cajas_mark[a].SetActive(true);    
			}else{
				tr_cajas_mark[a].SetActive(false);
			}
			tr_cajas_mark[a].transform.localPosition = new Vector3(pos_dif.x*multiplierlejania, -1* pos_dif.z*multiplierlejania, 0);
		}
		Vector3 ppos = tr_player.position;
		// The map image is shifted by the player's own position at the same scale, which keeps it
		// aligned with the markers around the player marker.
		tr_map.transform.localPosition = new Vector3 (ppos.x * multiplierlejania, -1 * ppos.z * multiplierlejania, 0);
		// Turns the player marker to show the player's yaw as a 2D heading: yaw 0 gives 90
		// degrees, and yaw 90 gives 0.
		tr_player_mark.localEulerAngles = new Vector3(0,0, 90-tr_player.eulerAngles.y);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
