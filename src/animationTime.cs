using UnityEngine;

/// <summary>
/// Starts the named animation clip at a fixed time offset.
/// </summary>
public class animationTime : MonoBehaviour
{

	public float pointToStart = 0f;
	public string animationstring="recorrido";
	void Awake ()
	{
		
		
	}
	
	// Use this for initialization
	void Start ()
	{
		updatePoint ();
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		
		
		
	}
	
	public void updatePoint ()
	{
		
		Animation anim = GetComponent<Animation> ();
		
		// Throws if the Animation has no clip named by animationstring.
		anim [animationstring].time = pointToStart;
		
		
		
		
	}
	

}
