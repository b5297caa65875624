/*
 * Shows a saved count for the item type chosen by the bool fields. It reads the matching
 * SaveLoadData key and writes the number into ui_value.
 */
using UnityEngine;

public class ui_consumibles : MonoBehaviour
{
	public bool spankys = false;
	public bool hollow_bullets = false;
	public bool missiles = false;
	public bool dogs = false;
	public bool radarcells = false;

	public tk2dTextMesh ui_value;
	// Use this for initialization
	void Start () {
		update_values();
	}

	public void update_values()
	{
		// If more than one flag is set, the check made last wins; radarcells is checked last. If
		// no flag is set, the count shows 0.
		int value = 0;

		if (spankys)
			value = SaveLoadData.loadInt("spankys",0);
		if (hollow_bullets)
			value = SaveLoadData.loadInt("bullets_hollow",0);
		if (missiles)
		{
			// When weapon 5 is locked, the object is hidden, but the text is still set to 0.
			if (SaveLoadData.loadInt("weapon_5_unlocked",0) == 0)
			{
				gameObject.SetActive(false);
			}
			else
				value = SaveLoadData.loadInt("missiles",0);
		}
		if (dogs)
			value = SaveLoadData.loadInt("dogs_received",0);
		if (radarcells)
			value = SaveLoadData.loadInt("radarcells",0);


		ui_value.text = value + "";
		ui_value.Commit ();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
