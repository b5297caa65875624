using UnityEngine;

public class SpawnLinkMove : MonoBehaviour {
	
	public Transform linkTransform;
	Transform mytr;
	Vector3 initialpos_diference;

	// Use this for initialization
	void Start () {
		mytr = transform;
		if (linkTransform) {	
			initialpos_diference = mytr.position - linkTransform.position;
			Invoke ("outtransform", 0.5f);
		}
	}
	void outtransform(){
	}
	// Update is called once per frame
	void Update () {
		if (linkTransform) {
			// Copies only position, not rotation, so this object keeps its starting offset from
			// the link.
			mytr.position = linkTransform.position + initialpos_diference;
		}
	}
}
