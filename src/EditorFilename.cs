/*
 * Displays a mission file name on a text mesh, and OpenFile passes that name and this object to
 * the ModeEditor.
 */
using UnityEngine;

public class EditorFilename : MonoBehaviour {
	public ModeEditor modeeditor;
	public string filename;//El nombre del fichero de mision

	public tk2dTextMesh texto;


	void Start () {
	}
	
	void Update () {
		
	}
	public void updatetext()
	{
		texto.text = filename;
		texto.Commit();
	}
	void OpenFile()
	{
		modeeditor.select_mission_file(filename, gameObject);
	}
}
