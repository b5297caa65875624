/*
 * Shows one mission entry from its mymapainfo record; selecting it reports the map to
 * myserverrequest and highlights the row.
 */
using UnityEngine;

public class localmission_info : MonoBehaviour {
	public ServerMapsRequest myserverrequest;
	public ServerMaps.mapainfo mymapainfo;
	public tk2dTextMesh ui_description;
	public tk2dTextMesh ui_region;
	public tk2dTextMesh ui_difficult;
	public tk2dTextMesh ui_zombies;
	public GameObject bgbt;
	public bool isselected;

	void Start () {
	
	}

	void Update () {
	
	}

	public void update_info(){
		ui_description.text=mymapainfo.description+string.Empty;
		ui_description.Commit();

		// region is one-based: region 1 reads maps_titles[0].
		ui_region.text=LoadMission.maps_titles[mymapainfo.region-1]+string.Empty;
		ui_region.Commit();

		ui_difficult.text=mymapainfo.difficult+string.Empty;
		ui_difficult.Commit();

		ui_zombies.text=mymapainfo.zombies+string.Empty;
		ui_zombies.Commit();

		if(isselected){
			bgbt.SetActive(true);
		}else{
			bgbt.SetActive(false);
		}
	}

	public void select_this_mission(){
		myserverrequest.select_local_map(mymapainfo);
		// This method only sets isselected and never clears it.
		isselected=true;
		update_info();
	}

}
