/*
 * Holds ranges for x and z offsets, yaw and pitch, an x inversion sign and a side flag for a spawn
 * point. It runs no logic of its own.
 */
using UnityEngine;

public class SpawnPlayerValues : MonoBehaviour {

	public bool ladooPuesto = false;
	public float offsetZ_min = 0;
	public float offsetZ_max = 0;
	public int invertX = 1;
	
	public float offsetX_min = -3.4f;
	public float offsetX_max = 18.4f;
	public float yaw_min = 75;
	public float yaw_max = 280f;
	
	public float pitch_min = 43f;
	public float pitch_max = 350f;
	// Use this for initialization
	void Start () {

	}

}
