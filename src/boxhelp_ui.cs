/*
 * Runs the secret box reward window. On start it sets the autofire's firing flag, freezes all
 * mutant animations, sets game status 99 and shows open and close buttons beside a spinning box.
 * Opening scales the box, and a second later open_box2 adds premio_valor to the saved currency
 * chosen by tipo_premio, shows the amount and refreshes powers. Closing restores oldstatus,
 * reloads if asked, unfreezes the animations and destroys the window.
 */
using UnityEngine;

public class boxhelp_ui : MonoBehaviour {

	
	createmutantes mycreatemutantes;
	
	public int tipo_premio;
	public int premio_valor;
	public GameObject secret_box;
	public GameObject ui_resultado_open;
	public GameObject btn_open;
	public GameObject btn_close;
	public GameObject btn_ok;
	public GameObject icon_money;
	public GameObject icon_gold;
	public GameObject icon_spankys;
	public GameObject icon_hollowbullets;
	public tk2dTextMesh title_text;
	public tk2dTextMesh mensaje_text;
	public tk2dTextMesh valor_text;
	AutoFireCS myautofire;
	
	public int oldstatus=0;
	public bool reload_after = false;


	// Use this for initialization
	void Start () {
		
		mycreatemutantes = FindObjectOfType<createmutantes>();
		
		
		
		
		myautofire = FindObjectOfType<AutoFireCS>();
		// isfiring stays true while the window is open and is set back to false in close_box.
		myautofire.isfiring=true;
		
		mycreatemutantes.freezeAllanimations();
		
		// close_box puts back oldstatus, so the creator must set it before the window closes.
		DeadHunter.status_game=99;

		DeadHunter.is_ui_window_opened = true;

		btn_open.SetActive(true);
		btn_close.SetActive(true);
		btn_ok.SetActive(false);
		
		icon_money.SetActive(false);
		icon_gold.SetActive(false);
		icon_spankys.SetActive(false);
		icon_hollowbullets.SetActive(false);
		valor_text.gameObject.SetActive(false);
		

		
		title_text.text=LoadLanguage.gettext("SECRET BOX FOUND!");
		title_text.Commit();
		
		mensaje_text.text=LoadLanguage.gettext("THIS BOX COULD CONTAINS POSITIVE OR NEGATIVE ITEMS");
		mensaje_text.Commit();
		
		
		iTween.RotateAdd (secret_box, iTween.Hash ("y", 360, "time", 10, "easetype", "linear", "looptype", iTween.LoopType.loop));
		
		
		Metricas.played_secretbox_encontrados ++;
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
	}
	
	void open_box(){
		
		iTween.ScaleTo (secret_box, iTween.Hash ("x", 1, "y", 1,"z",1, "time", 1, "easetype", "linear"));
		
		btn_open.SetActive(false);
		btn_close.SetActive(false);
		// The one second delay matches the one second scale tween, so the reward shows after the
		// box has grown.
		Invoke ("open_box2", 1f);

		Metricas.played_secretbox_abierto=1;

	}
	
	void open_box2(){
		// Types outside 0 to 3 save nothing and show no icon, but the amount and the OK button
		// still appear.
		switch (tipo_premio) {
			
			case 0:
					int my_money_amount = SaveLoadData.loadInt ("money", 0);
					my_money_amount = my_money_amount + premio_valor;
					// Only money is clamped at zero: a saved 50 plus a prize of -80 saves 0, while
					// the other types are added as they are.
					my_money_amount = Mathf.Max(0,my_money_amount);
					SaveLoadData.saveInt ("money", my_money_amount,false);
					icon_money.SetActive (true);
			
					break;
			case 1:
			
					int my_gold_amount = SaveLoadData.loadInt ("gold", 0);
					my_gold_amount = my_gold_amount + premio_valor;
					SaveLoadData.saveInt ("gold", my_gold_amount,false);
					icon_gold.SetActive (true);
			
					break;
			
			
			case 2:
					int my_spanky_amount = SaveLoadData.loadInt ("spankys", 0);
					my_spanky_amount = my_spanky_amount + premio_valor;
					SaveLoadData.saveInt ("spankys", my_spanky_amount,false);
					icon_spankys.SetActive (true);
					break;
			
			case 3:
				
					int my_hollowbullets_amount = SaveLoadData.loadInt ("bullets_hollow", 0);
					my_hollowbullets_amount = my_hollowbullets_amount + premio_valor;
					SaveLoadData.saveInt ("bullets_hollow", my_hollowbullets_amount,false);
					icon_hollowbullets.SetActive (true);
				
					break;
		
		
		}
		
		
		Metricas.played_secretbox_contenido=premio_valor;
		Metricas.played_secretbox_tipo=tipo_premio;
		Metricas.estadisticas_saveIntIncremental("secret_box_opened",1);
		
		valor_text.gameObject.SetActive (true);
		valor_text.text=premio_valor+string.Empty;
		valor_text.Commit();
		
		
		btn_ok.SetActive(true);
		
		
		myautofire.update_powers_from_secretbox();
		
	}
	
	void close_box(){
		
		myautofire.isfiring = false;
		DeadHunter.status_game = oldstatus;
		DeadHunter.is_ui_window_opened = false;
		if (reload_after) {
			myautofire.action_recarga ();
		}
		
		mycreatemutantes.UnfreezeAllanimations ();
		Metricas.played_secretbox_abierto=2;
		Destroy(this.gameObject);
		
	}
}
