/*
 * Makes a bullet's trails jitter: each frame the object spins a random 20 to 80 degrees about z,
 * and each trail shifts up to 0.1 along local z from its start.
 */
using UnityEngine;

public class bullettrails : MonoBehaviour
{

	public Transform[] trails;
	Transform tr;
	Vector3[] initialpos;

	// Use this for initialization
	void Start ()
	{

		
		tr = transform;
		initialpos = new Vector3[trails.Length];
		
		for (int i=0; i<trails.Length; i++) {
			
			initialpos [i] = trails [i].localPosition;
			
		}


	}
	
	// Update is called once per frame
	void Update ()
	{
		tr.eulerAngles += new Vector3 (0f, 0f, Random.Range (20f, 80f));

		for (int i=0; i<trails.Length; i++) {
			
			trails [i].localPosition = initialpos [i] + new Vector3 (0f, 0f, Random.Range (-0.1f, 0.1f));
			
		}
	
	}


    
}
