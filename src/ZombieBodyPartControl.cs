using UnityEngine;

/// <summary>
/// Empty behaviour with no state or logic.
/// </summary>
public class ZombieBodyPartControl : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
