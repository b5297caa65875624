/*
 * Two message handlers that replace the text of texto or texto2 and commit it; a text field that
 * is not assigned is left alone.
 */
using UnityEngine;

public class ui_box_changetext : MonoBehaviour {

	public tk2dTextMesh texto;
	public tk2dTextMesh texto2;
	void Start () {
	
	}
	
	void Update () {
	
	}

	void changetext(string newtext)
	{
		if (texto != null)
		{
			texto.text = newtext;
			texto.Commit();
		}
	}

	void changetext2(string newtext)
	{
		if (texto2 != null)
		{
			texto2.text = newtext;
			texto2.Commit();
		}
	}
}
