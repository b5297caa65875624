/*
 * Styles one mission select button from its fields through update_button; Start does nothing, so
 * update_button must be called after the fields are set. For daily type 4, it compares games
 * played on the current map since the last unlock against a quota and saves an unlock flag. The
 * button is then drawn blocked, selected, completed or plain, with child texts copying the
 * description colour. Its sprite is picked by region and type or, for zombie buttons, by a special
 * zombie ID. updatingTime shows a countdown and unlocks the daily when the period runs out.
 */
using UnityEngine;

public class btn_missionbox : MonoBehaviour
{
	
	public bool button_blocked = false;
	public bool button_selected = false;
	public int number_region = 0;
	public int type_mission = 0;
	public int number_mission = 0;
	public int number_total_missions = 0;

	public tk2dSpriteCollectionData tk2dcollectiondata;
	public tk2dSprite btn_box_sprite;
	public tk2dSprite btn_box_highlighted_sprite;
	public GameObject btn_description;
	public tk2dTextMesh text_description;
	public tk2dTextMesh btn_actual_mission_number;
	public GameObject blocked_object;
	public GameObject selected_object;
	public int[]sprite_id;
	public bool change_sprite_zombie=false;
	public int[]sprite_id_zombies;
	public tk2dTextMesh contador_tiempo;
	int last_date;
	public int horas_last_played=0;


	
	public bool couldplay;
	/// <summary>
	/// Text alpha out of 255 used for the completed state.
	/// </summary>
	byte alphavalue=70;
	
	public Color32 color_blocked = new Color32(255,255,255,90); //GRIS
	
	public Color32 color_selected = new Color32(255,255,255,255); //BLANCO
	
	
	public Color32 color_not_selected = new Color32(197,197,197,255);	//GRIS OSCURO
	public Color32 color_text_not_selected = new Color32(255,255,255,70);	//GRIS OSCURO MUY CLARO
	
	
	
	// Use this for initialization
	void Start ()
	{
		

	
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void update_button ()
	{

		if (type_mission == 4) {

						if (!button_blocked) {
								
								// A missing key reads as 0, which counts as locked.
								couldplay = SaveLoadData.loadInt ("couldplay_daily_" + number_region, 0) == 1 ? true : false;


								int played_partidasjugadas = SaveLoadData.loadInt ("partidasjugadas_" + LoadMission.mission_map, 0);
								int last_played_partidasjugadas = SaveLoadData.loadInt ("last_partidasjugadas_" + LoadMission.mission_map, 0);

								// Example: quota 5, 12 games played and 9 at the last unlock leave
								// 5 - 3 = 2; five or more games since then give 0 or less and
								// unlock.
								int remaining_partidasjugadas = DeadHunter.partidas_multiplo_daily_weapons - (played_partidasjugadas - last_played_partidasjugadas);
								
								if (remaining_partidasjugadas <= 0 && !couldplay) {
										couldplay = true;
										SaveLoadData.saveInt ("couldplay_daily_" + number_region, 1,false);
										
										
										

								}
								
								
								if (!couldplay) {
										// A locked daily button cannot be drawn as selected.
										button_selected = false;
										
										contador_tiempo.text = LoadLanguage.gettext ("Available in")+" " + remaining_partidasjugadas+" "+LoadLanguage.gettext ("missions");
										

								contador_tiempo.Commit ();

								} else {
										contador_tiempo.text = LoadLanguage.gettext ("Available Now");
										contador_tiempo.Commit ();
								}
						} else {
								contador_tiempo.text = string.Empty;
								contador_tiempo.Commit ();
						}
				}
		
		// Blocked takes precedence over selected, and selected over the completed check.
		if (button_blocked) {
			
			selected_object.SetActive (false);
			
			btn_box_sprite.color = new Color32 (255, 255, 255, 130);
			blocked_object.SetActive (true);
			btn_description.SetActive (false);

				
				btn_actual_mission_number.text=string.Empty;
				btn_actual_mission_number.Commit();

			
		} else if (button_selected) {
			
			selected_object.SetActive (true);

			btn_box_sprite.color = new Color32 (255, 255, 255, 255);


			
			blocked_object.SetActive (false);
			btn_description.SetActive (true);
			
			text_description.color = new Color32 (255, 255, 255, 255);
			text_description.textureGradient = 7;

			
			btn_actual_mission_number.color = new Color32 (255, 255, 255, 255);

			btn_actual_mission_number.text = number_mission + "/" + number_total_missions;
			btn_actual_mission_number.Commit();
			
			
		} else {
			
			// number_mission equal to nivel_id_completado marks the whole type finished and shows
			// COMPLETED instead of a count.
			if (number_mission == DeadHunter.nivel_id_completado) {

				selected_object.SetActive (false);
				
				btn_box_sprite.color = new Color32 (197, 197, 197, 255);
				blocked_object.SetActive (false);
				
				
				btn_description.SetActive (true);
				
				text_description.color = new Color32 (255, 255, 255,alphavalue);
				text_description.textureGradient = 5;

				btn_actual_mission_number.color = new Color32 (255, 255, 255,alphavalue);
				
				btn_actual_mission_number.text=LoadLanguage.gettext("COMPLETED");
				btn_actual_mission_number.Commit();
				
			} else {
				
				selected_object.SetActive (false);
				
				btn_box_sprite.color = new Color32 (197, 197, 197, 255);
				blocked_object.SetActive (false);
				
				
				btn_description.SetActive (true);
				
				text_description.color = new Color32 (220, 220, 220, 200);
				text_description.textureGradient = 5;

			btn_actual_mission_number.color = new Color32 (220, 220, 220, 200);

			btn_actual_mission_number.text = number_mission + "/" + number_total_missions;
			btn_actual_mission_number.Commit();
				
				
			}
			
		}
		
		
		text_description.Commit ();
		
		
		
		// GetComponentsInChildren includes text_description itself, so every text mesh under it
		// takes the description colour.
		tk2dTextMesh[] children_text_mesh = text_description.GetComponentsInChildren<tk2dTextMesh>();
		
		foreach (tk2dTextMesh child in children_text_mesh) {
			child.color=text_description.color;
			
		}
		
		
		tk2dcollectiondata = btn_box_sprite.Collection;

		if (!change_sprite_zombie) {
			// Example: region 2 and type 4 pick the sprite named btn_missions_2_4; the same id
			// goes to both the normal and the highlighted sprite.
			string spriteName = "btn_missions_" + number_region + "_" + type_mission;
			int spriteIndex = tk2dcollectiondata.GetSpriteIdByName(spriteName);

			btn_box_sprite.spriteId = spriteIndex;
			btn_box_highlighted_sprite.spriteId=spriteIndex;

		} else {
			// A finished type (nivel_id_completado) shows the last special zombie; other numbers are 1-based indexes.
			if(number_mission != 0 && LoadMission.special_zombies_ID.Count>0)
			{
				Debug.Log("boton zombie:  "+number_mission+" -  "+LoadMission.special_zombies_ID.Count);

			if(number_mission == DeadHunter.nivel_id_completado)
			{
				// This overwrites the field, so later calls see the zombie count rather than the
				// completed marker.
				number_mission = LoadMission.special_zombies_ID.Count;
			}


			string spriteName = "btn_missions_z_" + LoadMission.special_zombies_ID [number_mission - 1];
			int spriteIndex = btn_box_sprite.GetSpriteIdByName (spriteName);
			
			btn_box_sprite.spriteId = spriteIndex;
			btn_box_highlighted_sprite.spriteId=spriteIndex;
			}else if(LoadMission.special_zombies_ID.Count>0){
				Debug.Log("boton zombie bloqueado:");
				// With no special zombies the sprite stays as it is.
				string spriteName = "btn_missions_z_" + LoadMission.special_zombies_ID [0];
				int spriteIndex = btn_box_sprite.GetSpriteIdByName (spriteName);
				
				btn_box_sprite.spriteId = spriteIndex;
				btn_box_highlighted_sprite.spriteId=spriteIndex;
			}
		}
		


	}
	
	void updatingTime ()
	{
		
		// caducate is the seconds elapsed since last_date, and remains is how much of the
		// secondsNextDaily period is left.
		long now = convert_seconds (System.DateTime.Now);
		
		long caducate = now - last_date;
		
		long remains = DeadHunter.secondsNextDaily - (now - last_date);
		
		// Example: remains 3725 gives 1 hour, 2 minutes and 5 seconds, shown as 1:2:05; only the
		// seconds are zero padded.
		int horas = (int)(remains / 3600);
		
		int minutos = (int)((remains % 3600) / 60);
		int segundos = (int)((remains % 3600) % 60);
		string segundos_string = segundos > 9 ? string.Empty + segundos : "0" + segundos;
		
		minutos = minutos > 0 ? minutos : 0;
		
		
		contador_tiempo.text = LoadLanguage.gettext ("Available in") + " " + horas + ":" + minutos + ":" + segundos_string;
		contador_tiempo.Commit ();
		
		
		
		// Once more than a full period has passed, the unlock time and flag are saved and the
		// button is redrawn.
		if (caducate > DeadHunter.secondsNextDaily) {
			
			SaveLoadData.saveInt ("last_daily_" + number_region, (int)ConvertTime.convert_seconds(System.DateTime.Now),false);
			SaveLoadData.saveInt ("couldplay_daily_" + number_region, 1,false);
			update_button ();
			
		}
		
		
		
	}
	
	
	long convert_seconds (System.DateTime mytime)
	{
		System.DateTime givenDate = new System.DateTime (1970, 1, 1);
		
		System.TimeSpan diff = mytime - givenDate;		
		
		// Sums the span's days, hours, minutes and seconds into whole seconds since 1 January 1970
		// and drops any fraction of a second.
		return diff.Days * 86400 + diff.Hours * 3600 + diff.Minutes * 60 + diff.Seconds;
		
	}

}
