/*
 * At Awake, unless disabled, paints every vertex of the listed meshes, or of all child meshes when
 * none are listed, with one colour.
 */
using UnityEngine;

public class changecolor : MonoBehaviour {
	public MeshFilter[] allmesh;
	public Color32 mycolor;
	public bool dochangecolor=true;

	void Awake(){
		if(!dochangecolor){
			return;
		}
		if(allmesh.Length==0){
			allmesh=GetComponentsInChildren<MeshFilter>();
		}
		for(int i=0;i<allmesh.Length;i++){
			Mesh mesh = allmesh[i].mesh;
			Vector3[] vertices = mesh.vertices;
			Color[] colors = new Color[vertices.Length];
			for(var j = 0; j < vertices.Length; j++){
				colors[j] = mycolor;
			}
			mesh.colors = colors;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
