/*
 * Draws a smoothed frame time and frame rate in the top-left corner, but only in developer mode;
 * otherwise the object destroys itself in Awake.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour {

	private float deltaTime = 0.0f;

	void Awake ()
	{
		if (!DeadHunter.MODE_DEVELOPER)
		{
			GameObject.Destroy(gameObject);
		}
	}
	void Update ()
	{
		// This moving average moves 10% toward each new frame time, so 0.02 followed by a frame of
		// 0.03 gives 0.021.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}
	
	void OnGUI ()
	{
		int w = Screen.width;
        int h = Screen.height;

        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format("{00} ms ({1:0.} fps)", msec, fps);
		GUI.Label(rect, text, style);

	}
}
