/*
 * Results screen shown after a mission. Start runs once: it records play counts and timing metrics
 * and picks the outcome text from DeadHunter.iscompleted and has_disparado_humano. It may turn on
 * one recommendation panel or create the ui_arma_cedida_prefab popup. It works out totalmoney and,
 * unless this is a local test mission, starts a timed chain (paso1, paso2, paso4) that fills in
 * the tally texts while contarmoney adds the coins. The restart and next buttons stay dimmed and
 * without colliders until paso4 runs. The other methods are button handlers that load scenes, some
 * after a 0.3 s Invoke, or restart the mission at the cost of one heart.
 */
using UnityEngine;
using System.Collections.Generic;

public class ui_resultado : MonoBehaviour
{
	public tk2dTextMesh final_text;
	public tk2dTextMesh description_mission_text;
	public tk2dTextMesh objetivo_text;
	public tk2dTextMesh zombiesdied_text;
	public tk2dTextMesh headshots_text;
	public tk2dTextMesh safehumans_text;
	public tk2dTextMesh total_text;

	public moneycontrol mymoneycontrol;
	private goldcontrol mygoldcontrol;
	private rankcontrol myrankcontrol;
	public HeartsControl heartscontrol;
	private bool activara_btn_reiniciar = false;
	public tk2dSlicedSprite btn_reiniciar;
	public tk2dTextMesh txt_reiniciar;
	public tk2dSlicedSprite btn_siguiente;
	public tk2dTextMesh txt_siguiente;
	private bool unavez = false;
	int totalmoney;

	public GameObject uiuppermenu_prefab;
	public GameObject panel_newmissiontypeunlocked_template;
	public GameObject panel_newregionunlocked_template;

	public GameObject ui_recomendacion01;
	public GameObject ui_recomendacion02;
	public GameObject ui_recomendacion03;
	public GameObject ui_recomendacion04;

	public GameObject ui_arma_cedida_prefab;
	private int id_weapon = 0;

	public GameObject ui_doble_coins;

	private admobScript myadmob;

	void Awake()
	{
		// Creates the upper menu only when no object named "UIUpperMenu" exists yet.
		if (!GameObject.Find("UIUpperMenu"))
		{
			Debug.Log ("create menu upper");
			Instantiate (uiuppermenu_prefab);
		}
	}

	void Start()
	{
		
		// unavez stops the results from being counted twice if Start is called again by hand.
		if (!unavez)
		{
			unavez = true;
			
			if (!mymoneycontrol)
				mymoneycontrol = FindObjectOfType<moneycontrol>();
			if (!mygoldcontrol)
				mygoldcontrol = FindObjectOfType<goldcontrol>();
			
			if (!myrankcontrol)
				myrankcontrol = FindObjectOfType<rankcontrol>();
			
			if (!heartscontrol)
				heartscontrol = FindObjectOfType<HeartsControl>().GetComponent<HeartsControl>();

			// para las metricas
			Metricas.played_tiempo_final = Time.time;
			Metricas.played_tiempousado = Metricas.played_tiempo_final - Metricas.played_tiempo_inicial;

			myadmob = FindObjectOfType<admobScript>();

			// Both buttons start disabled; paso4 turns them back on.
			desactivar_boton_siguiente();
			desactivar_boton_reiniciar();
			
			// Adds one to the total play counter and to the counter for this map.
			int partidasjugadas =  SaveLoadData.loadInt("partidasjugadas",0);
			SaveLoadData.saveInt("partidasjugadas", partidasjugadas + 1);

			int partidasjugadas2 =  SaveLoadData.loadInt("partidasjugadas_" + LoadMission.mission_map,0);
			SaveLoadData.saveInt("partidasjugadas_" + LoadMission.mission_map, partidasjugadas2 + 1);

			if (DeadHunter.iscompleted)
			{
				// On success the mission reward is the base money, and restart stays off.
				DeadHunter.money_objetivo = LoadMission.mission_reward;
				final_text.text = LoadLanguage.gettext("MISION COMPLETADA");
				activara_btn_reiniciar = false;
				Metricas.played_mission_completada = 1;
				LoadMission.last_mission_completado_played = 1;


				//arma cedida
				if (DeadHunter.es_arma_cedida)
				{
					id_weapon = LoadMission.temporal_arma_cedida_id;
					Instantiate(ui_arma_cedida_prefab);
				}
				//fin arma cedida

			}
			else
			{
				// On failure restart is allowed, unless es_arma_cedida is set.
				activara_btn_reiniciar = true;
				DeadHunter.money_objetivo = 0;
				if (DeadHunter.es_arma_cedida)
				{
					activara_btn_reiniciar = false;
				}


				// The outcome code is 2 for shooting a human and 3 for a plain failure; success
				// uses 1.
				if (DeadHunter.has_disparado_humano)
				{
					final_text.text = LoadLanguage.gettext("HAS DISPARADO A UN HUMANO");
					Metricas.played_mission_completada = 2;
					LoadMission.last_mission_completado_played = 2;
				}
				else
				{
					final_text.text = LoadLanguage.gettext("MISION FALLIDA");
					Metricas.played_mission_completada = 3;
					LoadMission.last_mission_completado_played = 3;
				}

				//arma cedida
				if (DeadHunter.es_arma_cedida)
				{
					id_weapon = LoadMission.temporal_arma_cedida_id;
					Instantiate(ui_arma_cedida_prefab);
				}
				//fin arma cedida
				else
				{
					//recomendation
					List<int> ids_win = new List<int>();
					
					
					if (DeadHunter.spankys_usados == 0)
						ids_win.Add(2);
					if (DeadHunter.hollowbullets_usados == 0)
						ids_win.Add(3);
					if (DeadHunter.not_recomended_requeriments_weapon > 0)
						ids_win.Add(1);
					
					
					
					// Random.Range with ints leaves out its upper bound, so it picks an index from
					// 0 to Count-1; with an empty list it returns 0, but the Count check below
					// then skips it.
					int finalrnd = Random.Range(0,ids_win.Count);
					Debug.Log ("opciones count:" +  ids_win.Count);
					if (ids_win.Count > 0)
					{
						int id_recomendacion = ids_win[finalrnd];
						
						// For early missions on map 1, type 1 (number below 8), recommendation 1
						// is always shown.
						if (LoadMission.mission_map == 1 && LoadMission.mission_type ==1 && LoadMission.number_mission < 8)
						{
							id_recomendacion = 1;
						}
						
						switch (id_recomendacion)
						{
						case 1:
							ui_recomendacion01.SetActive(true);
							break;
						case 2:
							ui_recomendacion02.SetActive(true);
							// id_weapon is the weapon that go_to_weapon_shop later opens in the
							// shop.
							id_weapon = 12;
							break;
						case 3:
							ui_recomendacion03.SetActive(true);
							id_weapon = 13;
							break;
						}
					}

				}
			}
			
			final_text.Commit();

			description_mission_text.text = LoadLanguage.gettext(LoadMission.mission_description);
			description_mission_text.Commit();

			objetivo_text.text = DeadHunter.money_objetivo + "";
			objetivo_text.Commit();
			
			zombiesdied_text.text = "";
			zombiesdied_text.Commit();
			
			headshots_text.text = "";
			headshots_text.Commit();
			
			safehumans_text.text = "";
			safehumans_text.Commit();
			
			// Example: an objective of 100, plus 10 zombies at 5 each, plus 2 headshots at 10
			// each, gives 170; a multiplier of 2 makes it 340.
			totalmoney = DeadHunter.money_objetivo + (DeadHunter.zombies_died * DeadHunter.money_for_each_extra) + (DeadHunter.headshots * DeadHunter.money_for_headshot);
			
			totalmoney = totalmoney * DeadHunter.multiplier_coins;

			total_text.text = "";
			total_text.Commit();
			
			// In a local test mission the tally texts stay blank, no coins are added, and only the
			// next button is enabled.
			if (DeadHunter.MODE_TEST_LOCALMISSION)
			{
				activar_boton_siguiente();
				desactivar_boton_reiniciar();
			}
			else
			{
				// Timing: paso1 runs at 0.2 s, contarmoney at 0.25 s, paso2 at about 0.4 s and
				// paso4 at about 0.6 s.
				Invoke("paso1",0.2f);
				
				
				Invoke("contarmoney",0.25f);

				// The metrics take totalmoney as it is right now, before the tally finishes.
				Metricas.played_monedas_ganadas = totalmoney;
				Metricas.sendMissionToFlurry();
				Metricas.add_datos_to_file();


				if (heartscontrol)
				{
					heartscontrol.check_energy_flurry();
				}
			}


			if (myadmob && LoadMission.mission_map == 1 && LoadMission.mission_type ==1 && LoadMission.number_mission <3)
			{
			}
		}
	}
	
	void paso1()
	{
		if (DeadHunter.iscompleted)
		{
			// Rank goes up only when the mission was completed.
			myrankcontrol.suma(LoadMission.aumento_rank, 0.5f, false);
		}

		zombiesdied_text.text = (DeadHunter.zombies_died * DeadHunter.money_for_each_extra) + "";
		zombiesdied_text.Commit();
		
		Invoke("paso2",0.2f);
	}
	
	void paso2() 
	{
		if (myadmob)
		{
			// The interstitial is shown partway through the tally, only when DeadHunter.show_admob
			// is set and myadmob was found.
			if (DeadHunter.show_admob)
				myadmob.show_instertitial();
		}

		headshots_text.text = (DeadHunter.headshots * DeadHunter.money_for_headshot) + "";
		headshots_text.Commit();

		
		Invoke("paso4",0.2f);
	}
	
	void paso3()
	{
		safehumans_text.text = (DeadHunter.safehumans * DeadHunter.money_for_each_extra) + "";
		safehumans_text.Commit();
		Invoke("paso4",0.2f);
	}
	
	void paso4() 
	{
		total_text.text = totalmoney + "";
		total_text.Commit();

		if (LoadMission.unblock_next_type != 0)
		{
		}
		
		if (DeadHunter.multiplier_coins > 1)
		{
			ui_doble_coins.SetActive(true);
		}

		// Saves after the total is shown, then checks note unlocks before any button is enabled
		// again.
		SaveLoadData.save_to_file();
		Metricas.estadisticas_save_to_file();

		check_unlock_notes();
		if (activara_btn_reiniciar)
		{
			activar_boton_reiniciar();
		}

		// A nonzero unblock_next_map is logged as a finished region, and unblock_next_type 99 is
		// logged as extreme mode.
		if (LoadMission.unblock_next_map != 0)
		{
			Metricas.flurry_logRegionCompletada(LoadMission.mission_map + "");
		}

		if (LoadMission.unblock_next_type == 99)
		{
			Metricas.flurry_logScene("ModoExtreme");
		}


		activar_boton_siguiente();
	}
	
	void contarmoney()
	{
		// Called once, through Invoke from Start; it adds the full multiplied total.
		mymoneycontrol.sumacoins(totalmoney,false);
	}
	
	void desactivar_boton_reiniciar()
	{
		// An alpha of 60 out of 255 dims the button, and turning off its BoxCollider, if it has
		// one, blocks taps.
		btn_reiniciar.color = new Color32(255,255,255,60);
		txt_reiniciar.color = new Color32(255,255,255,60);
		
		BoxCollider coll = btn_reiniciar.GetComponent<BoxCollider>();
		if (coll)
			coll.enabled = false;
	}
	void activar_boton_reiniciar()
	{
		btn_reiniciar.color = new Color32(255,255,255,255);
		txt_reiniciar.color = new Color32(255,255,255,255);
		
		BoxCollider coll = btn_reiniciar.GetComponent<BoxCollider>();
		if (coll)
			coll.enabled = true;
	}
	void desactivar_boton_siguiente()
	{
		btn_siguiente.color = new Color32(255,255,255,60);
		txt_siguiente.color = new Color32(255,255,255,60);
		
		BoxCollider coll = btn_siguiente.GetComponent<BoxCollider>();
		if (coll)
			coll.enabled = false;
		

	}
	void activar_boton_siguiente()
	{
		btn_siguiente.color = new Color32(255,255,255,255);
		txt_siguiente.color = new Color32(255,255,255,255);
		
		BoxCollider coll = btn_siguiente.GetComponent<BoxCollider>();
		if (coll)
			coll.enabled = true;
	}
	
	void Update()
	{
	}

	void go_to_main_menu()
	{
		// LoadLevel does not return from this method, so the MODE_LEVEL_TEST check below still
		// runs afterwards.
		if (DeadHunter.MODE_TEST_LOCALMISSION)
		{
			DeadHunter.MODE_TEST_LOCALMISSION = false;
			Application.LoadLevel("ServerMaps");
		}

		if (!DeadHunter.MODE_LEVEL_TEST)
		{
			Invoke("go_to_main_menu2",0.3f);
		}
		else
		{
			// In level test mode the game goes back to the editor in the mission's own scene,
			// rather than to main.
			DeadHunter.MODE_LEVEL_TEST = false;
			DeadHunter.MODE_LEVEL_EDITOR = true;
			Application.LoadLevel(LoadMission.scenename);
		}
	}
	void go_to_main_menu2()
	{
		Application.LoadLevel("main");
	}
	
	void go_to_weapon_shop()
	{
		// id_weapon is 0 unless a recommendation or the weapon popup set it in Start.
		DeadHunter.shop_show_id_weapon = id_weapon;
		Invoke("go_to_weapon_shop2",0.3f);
	}
	void go_to_weapon_shop2()
	{
		Application.LoadLevel("tienda");
	}
	
	void go_to_improve_weapon()
	{
		Application.LoadLevel("improveweapon");
	}
	
	void reiniciar()
	{
		if (!heartscontrol)
			heartscontrol = FindObjectOfType<HeartsControl>().GetComponent<HeartsControl>();
		
		// presstoplay stops repeated presses. With at least one heart, one heart is spent and the
		// game scene loads 0.5 s later; with none, the energy offer is shown.
		if (!heartscontrol.presstoplay) 
		{
			if (heartscontrol.actual_hearts > 0)
			{
				heartscontrol.presstoplay = true;

				heartscontrol.delete_heart();
				Invoke("load_game_scene",0.5f);

				// admob
				if (myadmob)
				{
					myadmob.check_if_show_instertitial();
					if (DeadHunter.show_admob)
					{
						myadmob.request_instertitial();
					}
				}
			}
			else
			{
				heartscontrol.show_more_energy();
			}
		}
	}

	/// <summary>
	/// Each note unlocks once and its PlayerPrefs flag is set to 1; GetInt returns 0 for a missing
	/// key. show_note_unlocked keeps only the last note that qualified in this call, so if several
	/// qualify, the one checked last wins.
	/// </summary>
	void check_unlock_notes()
	{
		if (LoadMission.last_map_played == 1 && LoadMission.last_type_mission_played == 2 &&  LoadMission.last_number_mission_played == 1 && DeadHunter.iscompleted && (PlayerPrefs.GetInt("note_1_unlocked") == 0))
		{
			PlayerPrefs.SetInt("note_1_unlocked", 1);
			DeadHunter.show_note_unlocked = 1;
		}

		if (LoadMission.last_type_mission_played == 3 && LoadMission.last_number_mission_played ==  5  && DeadHunter.iscompleted && PlayerPrefs.GetInt("note_2_unlocked") == 0)
		{
			PlayerPrefs.SetInt("note_2_unlocked",1);
			DeadHunter.show_note_unlocked = 2;
		}

		if (Metricas.estadisticas_loadInt("dogs_usados",0) >= 3 && PlayerPrefs.GetInt("note_4_unlocked") == 0)
		{
			PlayerPrefs.SetInt("note_4_unlocked",1);
			DeadHunter.show_note_unlocked = 4;
		}
		
		
		if (Metricas.estadisticas_loadInt("secret_box_opened",0) >= 10 && PlayerPrefs.GetInt("note_5_unlocked") == 0)
		{
			PlayerPrefs.SetInt("note_5_unlocked",1);
			DeadHunter.show_note_unlocked = 5;
		}

		if (Metricas.estadisticas_loadInt("zombies_killed",0) >= 100 && PlayerPrefs.GetInt("note_6_unlocked") == 0)
		{
			PlayerPrefs.SetInt("note_6_unlocked",1);
			DeadHunter.show_note_unlocked = 6;
		}
		
		
		if (Metricas.estadisticas_loadInt("spankys_usados",0) >= 10 && PlayerPrefs.GetInt("note_8_unlocked") == 0)
		{
			PlayerPrefs.SetInt("note_8_unlocked",1);
			DeadHunter.show_note_unlocked = 8;
		}
		

		if (LoadMission.last_map_played == 3 && LoadMission.last_type_mission_played == 4 &&  LoadMission.last_number_mission_played >= 2 && PlayerPrefs.GetInt("note_9_unlocked") == 0)
		{
			PlayerPrefs.SetInt("note_9_unlocked", 1);
			DeadHunter.show_note_unlocked = 9;
		}

		int last_dia_blocked = SaveLoadData.loadInt("last_diary_day_unblocked_1",0);
		// ids_type_mission_1 must not be empty, because its last element is read.
		int conparando = LoadMission.ids_type_mission_1[LoadMission.ids_type_mission_1.Count-1];
		if (last_dia_blocked == conparando && PlayerPrefs.GetInt("note_11_unlocked") == 0)
		{
			PlayerPrefs.SetInt("note_11_unlocked", 1);
			DeadHunter.show_note_unlocked = 11;
		}


		if (Metricas.estadisticas_loadInt("zombies_killed_bymissiles",0) >= 20 && PlayerPrefs.GetInt("note_12_unlocked") == 0)
		{
			PlayerPrefs.SetInt("note_12_unlocked", 1);
			DeadHunter.show_note_unlocked = 12;
		}

	}
	
	void load_game_scene()
	{
		string scene = "room";
		
		// Falls back to "room" when scenename is empty or null.
		if (LoadMission.scenename != string.Empty && LoadMission.scenename != null)
			scene = LoadMission.scenename;
		
		Application.LoadLevel(scene);
	}
}
