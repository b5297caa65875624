/*
 * Settings control for movement sensitivity. The value moves in steps of
 * DeadHunter.move_sensibilidad_scalon between the minimum and the minimum plus 9 steps.
 * update_sensibilidad shows it as lit children of sensibilidad_container, saves it, and passes it
 * to any AutoFireCS it finds.
 */
using UnityEngine;

public class ui_sensiblidad_desp : MonoBehaviour
{
	public Transform sensibilidad_container;
	private float sensi;
	// Use this for initialization
	void Start () 
	{
		sensi = SaveLoadData.loadFloat("move_sensibilidad", DeadHunter.move_sensibilidad_default);
		update_sensibilidad(sensi);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void aumenta_sensibilidad()
    {
		// The cap is 9 steps above the minimum, so there are 10 levels, numbered 0 to 9.
		sensi = Mathf.Min(sensi + DeadHunter.move_sensibilidad_scalon, DeadHunter.move_sensibilidad_min + (DeadHunter.move_sensibilidad_scalon*9));
		update_sensibilidad(sensi);
	}
	void reduce_sensiblidad()
	{
		sensi = Mathf.Max(sensi - DeadHunter.move_sensibilidad_scalon, DeadHunter.move_sensibilidad_min);
		update_sensibilidad(sensi);
	}
	
	void update_sensibilidad(float counter)
	{
		// Turns the value into a step index: with a minimum of 1, a step of 0.5 and a value of
		// 2.5, the index is 3, so children 0 to 3 are lit.
		counter = Mathf.Round((counter-DeadHunter.move_sensibilidad_min)/DeadHunter.move_sensibilidad_scalon);

		int tot = 0;
		foreach (Transform child in sensibilidad_container)
		{
			if (counter >= tot)
			{
				child.renderer.enabled = true;
			}
			else
			{
				child.renderer.enabled = false;
			}
			tot++;	
		}

		SaveLoadData.saveFloat("move_sensibilidad", sensi);

		AutoFireCS autofire = FindObjectOfType<AutoFireCS>();
		if (autofire)
		{
			autofire.move_sensibilidad = sensi;
		}

		Debug.Log ("sensi:" + sensi);
	}
}
