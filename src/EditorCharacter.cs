/*
 * Shows an editor entry's localized label and forwards its select and delete actions to the
 * ModeEditor, keyed by this entry's uniqueID.
 */
using UnityEngine;

public class EditorCharacter : MonoBehaviour {
	public ModeEditor modeeditor;

	public int uniqueID;
	public int idfromlist;
	public bool iszombie;

	public tk2dTextMesh texto;


	void Start () {
		

	}

	public void update_text()
	{
		// The text key prefix follows iszombie, so uniqueID 3 looks up ZOMBIE_3 or HUMAN_3.
		if (iszombie)
		{
			texto.text = LoadLanguage.gettext("ZOMBIE_"+uniqueID);
		}
		else
		{
			texto.text = LoadLanguage.gettext("HUMAN_"+uniqueID);
		}
		texto.Commit();
	}

	
	void Update () {
		
	}

	void select()
	{
		modeeditor.select_character(uniqueID, iszombie);
	}

	void delete()
	{
		modeeditor.delete_character(uniqueID);
	}
}
