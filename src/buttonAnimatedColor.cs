/*
 * Pulses a tk2d sprite's colour: after a four second delay, iTween ping-pongs from the starting
 * colour to colorTo over one second, endlessly, and OnUpdateZoom applies each step.
 */
using UnityEngine;

public class buttonAnimatedColor : MonoBehaviour {

		tk2dSlicedSprite button;
		tk2dBaseSprite buttonBase;
		public Color colorTo;
		private Color ColorInitial;

		// Use this for initialization
		void Start () {
			buttonBase = GetComponent<tk2dBaseSprite>();
			ColorInitial=buttonBase.color;

		iTween.ValueTo (gameObject, iTween.Hash ("from", ColorInitial, "to",colorTo,"time",1.0f,"delay",4.0f, "onupdate",
		                                         "OnUpdateZoom", "easetype", iTween.EaseType.linear, 
		                                         "looptype", iTween.LoopType.pingPong));


	}

		void OnUpdateZoom (Color newcolor)
		{
			buttonBase.color=newcolor;
		ColorInitial = newcolor;
		}

		// Update is called once per frame
		void Update () {
	
		}
}
