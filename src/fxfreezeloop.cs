/*
 * Pulses a material's tint in either a red or a freeze colour for
 * DeadHunter.tiempo_para_consumibles seconds, then deactivates its object.
 */
using UnityEngine;

public class fxfreezeloop : MonoBehaviour {
	public Material mymaterial;
	private float valor=0;
	private Color myfinalcolor;
	public Color myfreezecolor,myredcolor;
	private int factor=1;
	private int signo=1;
	
	void Start () {
		
	}
	private void activared(){
		// Cancelling every pending call first makes a repeated activation restart the timer
		// instead of adding a second loop.
		CancelInvoke();
		InvokeRepeating("updating",0.05f,0.05f);
		Invoke("cancelfreeze",DeadHunter.tiempo_para_consumibles);
		myfinalcolor=myredcolor;
	}

	private void activafreeze(){
		CancelInvoke();
		InvokeRepeating("updating",0.05f,0.05f);
		Invoke("cancelfreeze",DeadHunter.tiempo_para_consumibles);
		myfinalcolor=myfreezecolor;
	}
	
	private void updating(){		
		// Alpha follows the absolute sine of time, so with factor 1 it fades in and out once every
		// pi seconds, about 3.1.
		valor=Mathf.Abs(Mathf.Sin(Time.time*factor));
		Color mycolor=new Color(myfinalcolor.r,myfinalcolor.g,myfinalcolor.b,valor);
		mymaterial.SetColor("_TintColor",mycolor);
	}


	private void cancelfreeze(){
		CancelInvoke("updating");
		gameObject.SetActive(false);
	}
	
	void Update () {
	
	}
}
