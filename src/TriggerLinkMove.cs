/*
 * For two seconds after start, the first living layer-13 player that enters is told to follow this
 * trigger's transform, with rotation if linkRotation is set. The collider is then turned off.
 */
using UnityEngine;

public class TriggerLinkMove : MonoBehaviour {

	BoxCollider mycollider;
	public Transform linkTransform;
	float timetohide=2;
	public bool linkRotation;
	// Use this for initialization
	void Start () {
		mycollider = GetComponent<BoxCollider> ();
		Invoke ("hidecollider", timetohide);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void hidecollider(){
		mycollider.enabled = false;
	}
	
	void OnTriggerEnter(Collider other){
		if (other.gameObject.layer == 13) {//jugadores ragdoll
			
			PersonControl2 person = other.transform.root.GetComponent<PersonControl2>();
			// linkTransform is only checked for presence here; the player is given this trigger's
			// own transform.
			if (person && (!person.isdead) && linkTransform) {			
				person.linkRotationBool = linkRotation;
				person.linkMovementTransform = transform;
				person.linkMovementBool = true;
				hidecollider();
			}
		}
		
	}
}
