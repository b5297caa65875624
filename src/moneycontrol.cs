/*
 * Displays the saved money count and animates changes to it. sumacoins and restacoins store the
 * new total at once, except in DeadHunter.MODE_LEVEL_TEST, then move the label toward it through
 * repeated calls. Each cancels the other's loop, so only one direction runs at a time.
 */
using UnityEngine;

public class moneycontrol : MonoBehaviour {
	private tk2dTextMesh money_text;
	private int diference_coins,temp_coins;
	public int actual_coins=0;
	private string variabletoload="money";


	void Start () {
		money_text=GetComponent<tk2dTextMesh>();
		updatecoins();
	}
	
	void Update () {
	
	}
	
	public void updatecoins(){
		actual_coins=SaveLoadData.loadInt(variabletoload);
		diference_coins=0;
		money_text.text=actual_coins+string.Empty;
		money_text.Commit();
	}
	
	public void sumacoins(int counter,bool guardar){

		actual_coins=SaveLoadData.loadInt(variabletoload);
		temp_coins=actual_coins;
		actual_coins+=counter;
		if(!DeadHunter.MODE_LEVEL_TEST){
			SaveLoadData.saveInt(variabletoload,actual_coins,guardar);
		}
		// At least 1 per tick: adding 100 steps by 5 every 0.05 seconds, about one second in all,
		// and adding 10 steps by 1.
		diference_coins=Mathf.Max(1,counter/20);
		CancelInvoke("restandoCoins");
		InvokeRepeating("sumandoCoins",0.05f,0.05f);
	}
	

	private void sumandoCoins(){
		temp_coins+=diference_coins;
		if(temp_coins<=actual_coins){
			money_text.text=temp_coins+string.Empty;
			money_text.Commit();
		}else{
			money_text.text=actual_coins+string.Empty;
			money_text.Commit();
			diference_coins=0;
			CancelInvoke("sumandoCoins");
		}		
	}

	public void restacoins(int counter){
		restacoins(counter,true);
	}

	public void restacoins(int counter,bool guardar){
		
		// Starts from the cached total rather than the saved value, unlike sumacoins.
		temp_coins=actual_coins;
		actual_coins-=counter;
		if(!DeadHunter.MODE_LEVEL_TEST){
			SaveLoadData.saveInt(variabletoload,actual_coins,guardar);
		}
		// Subtracting 300 steps by 10 every 0.02 seconds, about 0.6 seconds; the loop ends by
		// snapping the label to the exact total.
		diference_coins=Mathf.Max(1,counter/30);
		CancelInvoke("sumandoCoins");
		InvokeRepeating("restandoCoins",0.02f,0.02f);
	}
	
	private void restandoCoins(){
		temp_coins-=diference_coins;
		if(temp_coins>actual_coins){
			money_text.text=temp_coins+string.Empty;
			money_text.Commit();
		}else{
			money_text.text=actual_coins+string.Empty;
			money_text.Commit();
			diference_coins=0;
			CancelInvoke("restandoCoins");
		}		
	}
}
