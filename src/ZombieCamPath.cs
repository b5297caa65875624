/*
 * On start, clones the zombie and human marker templates at each transform createmutantes lists.
 * It then picks one random zombie controller and loads that zombie's target, its intermediate
 * waypoints and its own position into the first points of a Bezier camera path. Leftover path
 * points are deleted, and the camera animator starts after 2 seconds if a human is within 2 units
 * of the camera, or after 0.5 seconds otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombieCamPath : MonoBehaviour
{

	public CameraPathBezierAnimator cameranimator;
	public CameraPathBezier camerapath;
	public List<Vector3> positions;
	public createmutantes mycreatemutantes;
	public Transform ZombieCamTransform;
	int actual_index;
	public GameObject  zombie_layer_template;
	public GameObject  human_layer_template;

	void Start ()
	{
		zombie_layer_template.SetActive (false);
		human_layer_template.SetActive (false);
		mycreatemutantes = FindObjectOfType<createmutantes> ();
		create_points ();
	}

	void Update ()
	{
	
	}

	void create_points ()
	{
	
		foreach (Transform zom in mycreatemutantes.zombiestr) {
		
			GameObject layer_zombie = Instantiate (zombie_layer_template, zom.transform.position, zom.transform.rotation) as GameObject;
			layer_zombie.transform.parent = zombie_layer_template.transform.parent;
			layer_zombie.SetActive (true);
		}


		int rand = Random.Range (0, mycreatemutantes.zombiesPersonControl.Count);
		PersonControl2 randpersoncontrol = mycreatemutantes.zombiesPersonControl [rand];


	if(!randpersoncontrol)
		{
			return;
		}
		
		
		positions = new List<Vector3> ();
		positions.Add (randpersoncontrol.transform.position);
		
		if (randpersoncontrol.waypoints_intermedios.Count > 0) {
			for (int i=0; i<=randpersoncontrol.waypoints_intermedios.Count - 1; i++) {
				
				// Each waypoint goes to the front, which reverses the order; with the target
				// inserted last, waypoints A and B and target T give T, B, A, zombie.
				positions.Insert (0, randpersoncontrol.waypoints_intermedios [i].position);
			}
		}
		if (randpersoncontrol.targetOfthePerson != null) {
			
			positions.Insert (0, randpersoncontrol.targetOfthePerson.position);
		}
		
		
		// actual_index is never assigned, so it stays 0 and the camera starts one unit above the
		// first point.
		ZombieCamTransform.position = positions [actual_index] + new Vector3 (0f, 1f, 0f);
			
		
		bool close_victim = false;
		foreach (Transform person in mycreatemutantes.humanstr) {
			
			GameObject layer_human = Instantiate (human_layer_template, person.transform.position, person.transform.rotation) as GameObject;
			layer_human.transform.parent = human_layer_template.transform.parent;
			layer_human.SetActive (true);
			
			
			float distance = Vector3.Distance (ZombieCamTransform.position, person.position);
			if (distance < 2f) {
				
				close_victim = true;
			}
		}
		
		bool enabled_last = true;
		// With only the zombie's own position, a second point offset 0.5 up and sideways is added;
		// that point also takes the zombie's rotation.
		if (positions.Count == 1) {
			
			positions.Add (randpersoncontrol.transform.position + new Vector3 (0.5f, 0.5f, 0f));
			enabled_last = false;
			
		}
		
		
		for (int i=0; i<=5; i++) {
			
			if (i < positions.Count) {
				
				if (i == 1 && !enabled_last) {
					
					camerapath.ChangePositionAndRotation (i, positions [i] + new Vector3 (0f, 1f, 0f), randpersoncontrol.transform.rotation);
				} else {
					
					camerapath.ChangePosition (i, positions [i] + new Vector3 (0f, 1f, 0f));
				}
				
			} else {
				
				// Every pass past the list deletes at the same index, positions.Count, once for
				// each of the six slots left unused.
				camerapath.DeletePoint (positions.Count, true);
			}
		}
		
		if (close_victim) {
			
			Invoke ("nextPoint", 2f);
		} else {
			Invoke ("nextPoint", 0.5f);
		}
		
	
	}
	
	void nextPoint ()
	{
		
		
		cameranimator.Play ();
		
		
		
	}
		
		
}
