/*
 * Shows the localized RANGO label when weapon 5 is selected, otherwise CAPACIDAD, committing the
 * text mesh after each change.
 */
using UnityEngine;

public class changeTextconditional : MonoBehaviour {

	public tk2dTextMesh texto_to_change;

	private string texto1 = "CAPACIDAD";
	private string texto2 = "RANGO";
	int weapon_id=5;


	// Use this for initialization
	void Start () {
		UpdateText();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void UpdateText(){
		if(weapon_id==Weapon.id_arma_selected)
			texto_to_change.text = LoadLanguage.gettext(texto2);
		else
			texto_to_change.text = LoadLanguage.gettext(texto1);
		
		texto_to_change.Commit();
	}

	/// <summary>
	/// Same choice, but compares against the given weapon id instead of the current selection.
	/// </summary>
	public void UpdateText(int valor){

		if(weapon_id==valor)
			texto_to_change.text = LoadLanguage.gettext(texto2);
		else
			texto_to_change.text = LoadLanguage.gettext(texto1);

		texto_to_change.Commit();
	}
}
