/*
 * Pulsing alert. activate turns on the child renderers and calls updating every 0.05 s; deactivate
 * hides them and stops it. Each tick adds 1/distance to counter, which starts again at 0 once it
 * reaches 1. The alert fades from full alpha as counter rises, and grows in scale when isscale is
 * set.
 */
using UnityEngine;

public class warning : MonoBehaviour {

	public tk2dSprite alert;
	public Renderer[] objects;

	private float counter = 0f;
	public bool isactive = false;
	public float frecuencia = 0.05f;
	public float distance = 20f;
	public bool isvisible = true;
	public bool isscale = true;

	void Start () {

		// The renderers are collected here, so activate and deactivate must not run before Start.
		objects = GetComponentsInChildren<Renderer>();

		deactivate();
	}
	
	public void activate()
	{
		isactive = true;


		foreach (Renderer rend in objects)
		{
			if (isvisible)
				rend.enabled = true;
			else
				rend.enabled = false;
		}

		InvokeRepeating("updating",0.05f,0.05f);
	}

	public void deactivate()
	{
		foreach (Renderer rend in objects)
		{
			rend.enabled = false;
		}

		CancelInvoke("updating");

		isactive = false;
	}

	void updating()
	{
		// Once status_game is 99, isvisible stays false, and later activate calls also keep the
		// renderers hidden.
		if (DeadHunter.status_game == 99)
		{
			isvisible = false;
		}

		// frecuencia is recomputed each tick from distance: a distance of 20 gives 0.05 per tick,
		// so 20 ticks, or 1 second, make one pulse.
		frecuencia = 1f/ distance;

		counter += frecuencia;
		if (counter >= 1f)
		{
			counter = 0f;
		}

		Color c1 = new Color(1f,1f,1f,1f - counter);
		Color c2 = new Color(1f,1f,1f,1f - counter);

		// The scale goes from 1.5 up toward 2 as alpha falls.
		float newscale = 1.5f + (0.5f * (1f - c2.a));

		if (isvisible)
		{
			alert.color = c1;
			foreach (Renderer rend in objects)
			{
				rend.enabled = true;
			}

			if (isscale)
				alert.scale = new Vector3(newscale,newscale,newscale);
		}
		else
		{
			foreach (Renderer rend in objects)
			{
				rend.enabled = false;
			}
		}
	}

	void Update () {
	
	}
}
