/*
 * Drives one zombie. Each frame, until it is dead, it walks toward its target on the horizontal
 * plane and faces it. activaBody adds shot damage scaled by a hit zone multiplier and shows what
 * is left on a health bar. Once the total would reach 100, it turns the listed bones into a
 * ragdoll of rigidbodies joined by character joints, pushes the hit object, stops the animation
 * and marks the zombie dead. Four seconds later desactivaBody freezes the parts and schedules
 * destruction.
 */
using UnityEngine;

public class ZombieControl : MonoBehaviour
{

	public float speed = 2f;
	public bool ishuman;
	public Transform targetOftheZombie;
	public float damage = 0f;
	public bool isdead = false;
	public Animation animation;
	public Transform centro;
	public Transform cadera1;
	public Transform cadera2;
	public Transform pierna1;
	public Transform pierna2;
	public Transform pecho;
	public Transform cuello;
	public Transform hombro1;
	public Transform hombro2;
	public bool isRigidbodyActivated = false;
	Transform tr;
	public tk2dUIProgressBar progressBar;


	void Start ()
	{
		tr = transform;
		progressBar.Value = 1f;
		progressBar.gameObject.SetActive (false);
	}

	void Update ()
	{
		if (targetOftheZombie != null && !isdead) {
			// The target's height is replaced by the zombie's own, so it moves and turns only in
			// the horizontal plane.
			Vector3 posiciontarget = new Vector3 (targetOftheZombie.position.x, tr.position.y, targetOftheZombie.position.z);
			transform.position = Vector3.MoveTowards (transform.position, posiciontarget, Time.deltaTime * speed);
			transform.LookAt (posiciontarget);
		}
	}
	void changespeed (float newspeed)
	{
		speed = newspeed;
	}

	public void tellme (string mytext)
	{
		Debug.Log ("Herido en: " + mytext);
	}

	public void changeSpeedAndAnimation (float newspeed, float speedanimation)
	{
		changespeed (newspeed);

		// Iterating an Animation yields its AnimationStates, so every clip gets the new playback
		// speed.
		foreach (AnimationState animstate in animation) {

			animstate.speed = speedanimation;
		}

	}
	void desactivaBody ()
	{
		Rigidbody[] bodyparts = gameObject.GetComponentsInChildren<Rigidbody> ();
		
		foreach (Rigidbody child in bodyparts) {
			
			
			// Making every part kinematic stops the ragdoll, so the body stays put until
			// hidemutante destroys it.
			child.transform.rigidbody.Sleep ();
			child.transform.rigidbody.isKinematic = true;
			
		}
		
		Invoke ("hidemutante", DeadHunter.time_to_destroy_zombies_fired);	
	}

	void hidemutante ()
	{
		Destroy (gameObject);
	}

	public void activaBody (float damageShoot, float multiplier, Vector3 fuerza, Transform objeto, Vector3 punto)
	{

		// Example: damage 80, multiplier 0.5 and shot 30 give 95, so damage becomes 95 and the bar
		// shows 0.05; a further 20 at 0.5 reaches 105 and kills.
		float newdamage = multiplier * damageShoot + damage;

		if (newdamage < 100f) {

			damage += multiplier * damageShoot;
			progressBar.gameObject.SetActive (true);
			progressBar.Value = 1f - (damage * 0.01f);
		} else {
			progressBar.Value = 0f;
			
			// The flag makes the ragdoll build run only once, however many shots arrive later;
			// damage is not added on this branch.
			if (!isRigidbodyActivated) {
				
				isRigidbodyActivated = true;
				float force = 20f;
				
				
				
				CharacterJoint cjoint;
				
				// centro gets its body first because hips, chest and shoulders join to it; legs
				// join hips and neck joins chest, so each parent body must exist before its child
				// joint.
				centro.gameObject.AddComponent ("Rigidbody");
				
				cadera1.gameObject.AddComponent ("Rigidbody");
				cjoint = cadera1.gameObject.AddComponent ("CharacterJoint") as CharacterJoint;
				cjoint.connectedBody = centro.rigidbody;
				
				cadera2.gameObject.AddComponent ("Rigidbody");
				cjoint = cadera2.gameObject.AddComponent ("CharacterJoint") as CharacterJoint;
				cjoint.connectedBody = centro.rigidbody;
				
				pierna1.gameObject.AddComponent ("Rigidbody");
				cjoint = pierna1.gameObject.AddComponent ("CharacterJoint") as CharacterJoint;
				cjoint.connectedBody = cadera1.rigidbody;
				
				pierna2.gameObject.AddComponent ("Rigidbody");
				cjoint = pierna2.gameObject.AddComponent ("CharacterJoint") as CharacterJoint;
				cjoint.connectedBody = cadera2.rigidbody;
				
				
				pecho.gameObject.AddComponent ("Rigidbody");
				cjoint = pecho.gameObject.AddComponent ("CharacterJoint") as CharacterJoint;
				cjoint.connectedBody = centro.rigidbody;
				
				cuello.gameObject.AddComponent ("Rigidbody");
				cjoint = cuello.gameObject.AddComponent ("CharacterJoint") as CharacterJoint;
				cjoint.connectedBody = pecho.rigidbody;
				
				hombro1.gameObject.AddComponent ("Rigidbody");
				cjoint = hombro1.gameObject.AddComponent ("CharacterJoint") as CharacterJoint;
				cjoint.connectedBody = centro.rigidbody;
				
				hombro2.gameObject.AddComponent ("Rigidbody");
				cjoint = hombro2.gameObject.AddComponent ("CharacterJoint") as CharacterJoint;
				cjoint.connectedBody = centro.rigidbody;
				
				objeto.rigidbody.AddForceAtPosition (force * fuerza, punto, ForceMode.Impulse);
				
				
				animation.Stop ();
				isdead = true;
				Invoke ("desactivaBody", 4f);
				
				
			}
		}
	}
}
