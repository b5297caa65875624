/*
 * Shows two values as rows of boxes by turning renderers on or off, one row for the main value and
 * one for the yellow value. Each update method stores its value and redraws only its own row.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour {
	public Renderer[] boxes;
	public Renderer[] boxes_yellow;

	public int valor;
	public int valor_yellow;
	// Use this for initialization
	void Start() {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void updateBar(int newvalue){
		valor = newvalue;
		for (int a=0; a<boxes.Length; a++) {
			// Box a is lit while valor >= a, so a value of 0 still lights box 0, a value of 2
			// lights boxes 0 to 2, and a negative value lights none.
			if(valor>=a){
				boxes[a].enabled = true;
			}else{
				boxes[a].enabled = false;
			}
		}
	}

	public void updateBarYellow(int newvalue){
		valor_yellow = newvalue;
		for (int a=0; a<boxes_yellow.Length; a++) {
			if(valor_yellow>=a){
				boxes_yellow[a].enabled = true;
			}else{
				boxes_yellow[a].enabled = false;
			}
		}
	}
}
