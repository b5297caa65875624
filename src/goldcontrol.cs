/*
 * Displays the saved gold count and animates additions to it. sumacoins saves the new total at
 * once, then counts the label up every 0.05 seconds until finalsuma writes the exact total after
 * one second.
 */
using UnityEngine;

public class goldcontrol : MonoBehaviour {
	private tk2dTextMesh money_text;
	private int diference_coins,temp_coins;
	public int actual_coins=0;
	
	void Start () {
		money_text=GetComponent<tk2dTextMesh>();
		updatecoins();
	}
	
	void Update () {
	
	}

	void OnDisable(){
		CancelInvoke();
	}

	public void updatecoins(){
		actual_coins=SaveLoadData.loadInt("gold");
		diference_coins=0;
		money_text.text=actual_coins+string.Empty;
		money_text.Commit();
	}
	
	public void sumacoins(int counter,bool guardar){
		actual_coins=SaveLoadData.loadInt("gold");
		temp_coins=actual_coins;
		actual_coins+=counter;
		SaveLoadData.saveInt("gold",actual_coins,guardar);
		// Each step is a fifth of the amount: adding 100 counts 20 per tick and finishes on the
		// sixth tick, while under 5 the step is 0 and the label waits for finalsuma.
		diference_coins=counter/5;
		InvokeRepeating("sumandoCoins",0.05f,0.05f);
		Invoke("finalsuma",1.0f);
	}
	
	
	private void finalsuma(){
		CancelInvoke("sumandoCoins");
		diference_coins=0;
		money_text.text=actual_coins+string.Empty;
		money_text.Commit();
	}
	
	private void sumandoCoins(){
		temp_coins+=diference_coins;
		if(temp_coins<=actual_coins){
			money_text.text=temp_coins+string.Empty;
			money_text.Commit();
		}else{
			finalsuma();
		}
		
	}

	public void restacoins(int counter){
		restacoins(counter,true);
	}

	public void restacoins(int counter,bool guardar){

		// Subtracts from the cached total without reloading the saved value and shows the result
		// at once.
		temp_coins=actual_coins;
		actual_coins-=counter;
		SaveLoadData.saveInt("gold",actual_coins,guardar);
		money_text.text=actual_coins+string.Empty;
		money_text.Commit();
	}
	
}
