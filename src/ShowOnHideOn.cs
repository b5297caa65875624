/*
 * Hides this renderer at start, shows it after timeonShow seconds and hides it after timeonHide
 * seconds. If timeonHide comes earlier, the renderer ends up shown.
 */
using UnityEngine;

public class ShowOnHideOn : MonoBehaviour {

	Renderer myrenderer;

	public float timeonShow;
	public float timeonHide = 10;
	void Start () {
		myrenderer = GetComponent<Renderer> ();
		myrenderer.enabled = false;

		Invoke("show", timeonShow);
		Invoke("hide", timeonHide);
	}

	void show(){
		myrenderer.enabled = true;
	}
	void hide(){
		myrenderer.enabled = false;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
