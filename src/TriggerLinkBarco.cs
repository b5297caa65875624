/*
 * Links the first living layer-13 player that enters within two seconds to linkTransform. It does
 * this by giving that player's PersonControl2 a new anchor object parented there, then turns the
 * collider off.
 */
using UnityEngine;

public class TriggerLinkBarco : MonoBehaviour {

	BoxCollider mycollider;
	public Transform linkTransform;
	float timetohide=2;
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
			if (person && (!person.isdead) && linkTransform) {			
				GameObject brc = new GameObject();
				brc.name = "linkbarco";
				brc.transform.position = transform.position;
				person.barcotransf = brc.transform;
				person.islinktobarco = true;
				// The new object has no parent, so its root is itself and this line parents the
				// anchor directly.
				brc.transform.root.parent = linkTransform;
				hidecollider();
			}
		}
		
	}

}
