/*
 * Shows the weapon given by LoadMission.temporal_arma_cedida_id. Start loads the weapon's "_menu"
 * prefab from Resources, puts it under arma_ref_pos, spins it, and writes its name. The buttons
 * either store the id for the shop and load it, or hide the panel.
 */
using UnityEngine;

public class ui_box_arma : MonoBehaviour
{
	public tk2dTextMesh arma_name;

	private int id_arma_cedida;

	public Transform arma_ref_pos;

	void Start()
	{
		DeadHunter.is_ui_window_opened = true;

		id_arma_cedida = LoadMission.temporal_arma_cedida_id;

		string path = "Prefabs/" + Weapon.arma_prefab_name[id_arma_cedida] + "_menu";
		GameObject arma = Instantiate(Resources.Load(path), arma_ref_pos.position, Quaternion.Euler( new Vector3(9f,223f,16f))) as GameObject;

		arma.transform.parent = arma_ref_pos;

		// All child objects go to layer 10, and the root goes there too.
		foreach(Transform child in arma.GetComponentsInChildren<Transform>()){
			child.gameObject.layer=10;
		}
		arma.layer = 10;

		// Adds one full turn of 360 degrees every 15 seconds, at constant speed, looping without
		// end.
		iTween.RotateAdd(arma , iTween.Hash("y", 360 , "time", 15 , "easetype" , "linear" , "looptype" , iTween.LoopType.loop));

		arma_name.text = Weapon.arma_name[id_arma_cedida];
		arma_name.Commit();
	}
	
	void Update()
	{
	}

	void go_to_weapon_shop()
	{
		DeadHunter.shop_show_id_weapon = id_arma_cedida;
		// The scene loads 0.3 seconds later, after shop_show_id_weapon has been set.
		Invoke("go_to_weapon_shop2",0.3f);
	}
	void go_to_weapon_shop2()
	{
		Application.LoadLevel("tienda");
	}

	void go_to_main_menu()
	{
		DeadHunter.is_ui_window_opened = false;
		gameObject.SetActive(false);
	}
	void go_to_main_menu2()
	{
	}
}
