/*
 * Flickers the attached renderer's material through grey levels when the mission weather is not
 * sunny, using a chain of delayed Invoke calls where each run schedules the next.
 */
using UnityEngine;
using System;

public class EffectFlickering : MonoBehaviour {
	
	[Range(0.01f, 5.5f)]
	public float waitTime = 2.01f;
	[Range(0.01f, 3.5f)]
	public float durationTime = 2.01f;

	[Range(0.01f, 0.5f)]
	public float minTime = 0.01f;
	[Range(0.01f, 0.5f)]
	public float maxTime = 0.1f;

	[Range(0.00f, 1.0f)]
	public float minValue = 0.3f;
	[Range(0.00f, 1.0f)]
	public float maxValue = 1.0f;

	private Material mymaterial;
	void Start () 
	{
		Renderer attachedRenderer = gameObject.GetComponent<Renderer> ();
		if (attachedRenderer)
		{
            mymaterial = attachedRenderer.material;
		}

        // The chain starts only here, so in sunny weather the material keeps its color.
        if (LoadMission.weather!="sunny")
        {
            Invoke("flicker", UnityEngine.Random.Range(minTime, maxTime));
        }
	}
	void OnDisable() 
	{
	}
	

	private float timer=0f;

	void flicker()
	{
		// Without a material the method returns before rescheduling, which ends the chain.
		if (!mymaterial)
			return;

		float nextTime = UnityEngine.Random.Range(minTime, maxTime);
		// timer sums the random step delays. Once it reaches durationTime, the burst ends at full
		// maxValue brightness and the next burst starts after waitTime.
		timer += nextTime;
		
		if (timer >= durationTime)
		{
			timer = 0f;
			Invoke("flicker", waitTime);
			mymaterial.color = new Color(maxValue, maxValue, maxValue, 1.0f);
		} else 
		{
			float val = UnityEngine.Random.Range(minValue, maxValue);
			mymaterial.color = new Color(val, val, val, 1.0f);
			Invoke("flicker", nextTime);
		}
	}

	void Update () 
	{
	}
}
