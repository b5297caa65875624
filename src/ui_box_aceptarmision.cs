/*
 * Popup that lists the objects in MissionControl.ui_NOT_recomended and lets the player accept,
 * close, or go to the weapon screens. Start sets the shared DeadHunter.is_ui_window_opened flag,
 * and each button handler clears it before leaving. updatedatos places one clone per listed object
 * under refpos, 25 units apart, and then moves refpos so the row shifts left.
 */
using UnityEngine;

public class ui_box_aceptarmision : MonoBehaviour
{
	public Transform refpos;

	private MissionControl missioncontrol;

	void Start()
	{
		DeadHunter.is_ui_window_opened = true;
		missioncontrol = GameObject.FindObjectOfType<MissionControl>();

		// A zero delay still runs updatedatos through Invoke rather than directly inside Start.
		Invoke("updatedatos", 0f);
	}

	void updatedatos()
	{
		float xpos = 0f;
		int cont = 1;

		if (missioncontrol.ui_NOT_recomended.Count > 0)
		{

			foreach (GameObject gg in missioncontrol.ui_NOT_recomended)
			{
				GameObject g = Instantiate(gg, refpos.position + new Vector3(xpos,0f,0f),Quaternion.identity) as GameObject;
				xpos+=25f;
				cont++;
				g.transform.parent = refpos;
			}

			tk2dSlicedSprite[] allMyChildren = refpos.GetComponentsInChildren<tk2dSlicedSprite>();
			foreach (tk2dSlicedSprite gg in allMyChildren)
			{
				gg.SortingOrder = 2;
			}

			tk2dSprite[] allMyChildren3 = refpos.GetComponentsInChildren<tk2dSprite>();
			foreach (tk2dSprite gg in allMyChildren3)
			{
				gg.SortingOrder = 2;
			}

			tk2dTextMesh[] allMyChildren2 = refpos.GetComponentsInChildren<tk2dTextMesh>();
			foreach (tk2dTextMesh gg in allMyChildren2)
			{
				gg.SortingOrder = 2;
			}

			// Moves refpos, which carries the clones, left by 12.5 per clone: with 3 clones, cont
			// ends at 4 and the shift is 37.5.
			refpos.position -= new Vector3((cont*12.5f) - 12.5f ,0f,0f);

		}

	}
	
	void Update()
	{
	}

	void press_close()
	{
		DeadHunter.is_ui_window_opened = false;
		GameObject.Destroy (gameObject);
	}

	void press_gotoweaponimprove()
	{
		DeadHunter.is_ui_window_opened = false;
		Application.LoadLevel("improveweapon");
	}

	void press_gotoweaponstore()
	{
		DeadHunter.is_ui_window_opened = false;
		DeadHunter.shop_show_best_weapon = true;
		Application.LoadLevel("tienda");
	}

	void press_accept()
	{
		DeadHunter.is_ui_window_opened = false;

		// no_recomended_values is zeroed before play() is called.
		missioncontrol.no_recomended_values = 0;
		missioncontrol.play();
		GameObject.Destroy (gameObject);
	}


}
