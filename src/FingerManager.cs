using UnityEngine;
using System;

public class FingerManager : MonoBehaviour {
	public AutoFireCS myautofire;
	
	int movingFingerIndex = -1;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnFingerDown(FingerDownEvent e)
	{
		Debug.Log("OnFingerDown "+e.Finger);
	}

	void OnFingerMove(FingerMotionEvent e)//Mientras se mueven recibo esto
	{
		
		if(e.Phase==FingerMotionPhase.Started)
		{
			if (myautofire && !myautofire.is_scroll_zooming)
			{
				// A new drag resets the start point unless scroll zooming is active.
				myautofire.initialmouseposition = new Vector3(0,0,0);
			}
		}	
		else if(e.Phase== FingerMotionPhase.Updated)
		{
		if (myautofire)
		{
			if (myautofire.is_scroll_zooming==false)
			{
				movingFingerIndex = e.Finger.Index;
				// DeltaPosition is movement since the last update, so aim input is relative, not
				// absolute.
				myautofire.posX = e.Finger.DeltaPosition.x;//Aqui lo almaceno en myautofire, así no hay variable global que modificar
					myautofire.posY = e.Finger.DeltaPosition.y;
					
				}				
			else
				{
					//estoy haciendo zoom con el rueda del raton? entonces paso todos los movimientos de rotacion
					myautofire.posX =0;
					myautofire.posY =0;
				}
			}
		}
		else if (myautofire)	{
			
			// Any other phase, such as the drag ending, clears aiming input and the zoom flag so
			// rotation does not keep drifting.
			myautofire.initialmouseposition = new Vector3(0,0,0);
			myautofire.posX =0;
			myautofire.posY =0;
			myautofire.is_scroll_zooming = false;
		}
	}

	void OnFingerUp(FingerUpEvent e)
	{
		Debug.Log("OnFingerUp "+e.Finger);
	}
}
