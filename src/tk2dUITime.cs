using UnityEngine;

/// <summary>
///  Used to provide correct values for Time.deltaTime, as well as access system time while paused.
/// </summary>
public static class tk2dUITime
{
	static double lastRealTime;
	static float _deltaTime = 1.0f/60.0f;
	public static float deltaTime 
	{
		get
		{
			return _deltaTime;
		}
	}
	
	public static void Init()
	{
		lastRealTime = Time.realtimeSinceStartup;
		_deltaTime = Time.maximumDeltaTime;
	}
	
	public static void Update()
	{
		float t = Time.realtimeSinceStartup;
		if (Time.timeScale < 0.001f)
		{
			// when paused, use real time elapsed, capped at 1/15 s, since Time.deltaTime is 0
			_deltaTime = Mathf.Min(1.0f/15.0f, (float)(t - lastRealTime));
		}
		else
		{
			// Dividing by timeScale removes the scaling. For example, at timeScale 0.5 a 0.01 s
			// scaled frame gives 0.02 s.
			_deltaTime = Time.deltaTime / Time.timeScale;
		}
		lastRealTime = t;
	}
}
