/*
 * Pops up a coin-reward label: Start sets the amount and hides it, and animar places, scales and
 * aims it, slides it up from half a unit below over 0.25 seconds and hides it two seconds later.
 */
using UnityEngine;

public class fxAnimation : MonoBehaviour {

	public tk2dTextMesh title;
	public tk2dTextMesh value;
	public tk2dSprite icon;
	public iTween.EaseType easetypo;
	private Transform tr;

	void Start () {
		if(value){
			// Shows 30 coins per multiplier step, so a multiplier of 2 gives 60.
			int totalvalue=DeadHunter.multiplier_coins*30;
			value.text=totalvalue+string.Empty;
			value.Commit();
		}
		tr= transform;
		show(false);
	}
	
	public void animar(Vector3 pos,Vector3 posorientation,float newscale){
		tr.localScale=new Vector3(newscale,newscale,newscale);
		tr.position=pos;
		tr.LookAt(posorientation);
		show(true);
		iTween.MoveFrom(gameObject,iTween.Hash("y",transform.position.y-0.5f,"time",0.25f,"easetype",easetypo));
		Invoke("destroy",2f);
	}

	private void destroy(){
		show(false);
	}

	private void show(bool action){
		title.renderer.enabled=action;
		value.renderer.enabled=action;
		icon.renderer.enabled=action;
	}

	void Update () {
	
	}
}
