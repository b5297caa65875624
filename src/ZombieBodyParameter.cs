/*
 * Sets damage_multiplier from zone_body in Awake, which overwrites any inspector value: zone 1
 * gives 1, 3 gives 0.75, 4 gives 0.3, and 2 or any other value gives 0.5.
 */
using UnityEngine;

public class ZombieBodyParameter : MonoBehaviour
{

	public int zone_body=0;
	public float damage_multiplier = 1f;
	// Use this for initialization
	void Awake ()
	{
		switch (zone_body) {
				case 1:  
						damage_multiplier = 1f;
						break;
				case 2:  
						damage_multiplier = 0.5f;
						break;
				case 3:  
						damage_multiplier = 0.75f;
						break;
				case 4:  
						damage_multiplier = 0.3f;
						break;
				default:
						damage_multiplier = 0.5f;
						break;
		}
				

	}
	
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
