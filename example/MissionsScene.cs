/*
 * Builds the "missions" screen around a MissionControl: region navigation, four mission boxes
 * sharing one sprite collection, a mission details panel with a recommended-equipment template and
 * a loaned-weapon block, and the play, editor and navigation buttons. Register adds the upper
 * menu, the notes and five dialog boxes as prefabs. Build later loads them by the same paths into
 * MissionControl's fields, so registration has to come first. AcceptBox and MandatoryBox each
 * build two of the boxes, which differ only in name and in the message the go button sends.
 */
using System.Collections.Generic;
using UnityEngine;
using static MainScene;

// The "missions" scene as its scene file would build it: the mission screen's objects, inspector fields and
// buttons' messages, and the prefabs it uses (the boxes, the notes, the upper menu with the energy).
public static class MissionsScene {
	public static void Register() {
		EngineHost.RegisterScene("missions", Build);
		// ImproveScene registers this same path to this same method, so either registration yields
		// the same builder.
		EngineHost.RegisterPrefab("Prefabs/UIUpperMenu", UpperMenu);
		EngineHost.RegisterPrefab("Prefabs/notes", Notes);
		// Each lambda fixes a box name and the message its go button sends: the improve-screen
		// message for one box and the store message for the other.
		EngineHost.RegisterPrefab("Prefabs/ui_box_accept", () => AcceptBox("ui_box_accept", "press_gotoweaponimprove"));
		EngineHost.RegisterPrefab("Prefabs/ui_box_aceptar_con_shop",
			() => AcceptBox("ui_box_aceptar_con_shop", "press_gotoweaponstore"));
		EngineHost.RegisterPrefab("Prefabs/ui_box_recomended",
			() => MandatoryBox("ui_box_recomended", "press_gotoweaponimprove"));
		EngineHost.RegisterPrefab("Prefabs/ui_box_obligatoriobetterweapon",
			() => MandatoryBox("ui_box_obligatoriobetterweapon", "press_gotoweaponstore"));
		EngineHost.RegisterPrefab("Prefabs/ui_box_changetext", ChangeTextBox);
	}

	static void Build() {
		GameObject controlObject = new GameObject("MissionControl");
		Transform m = controlObject.transform;
		MissionControl control = controlObject.AddComponent<MissionControl>();
		control.title_region = Text("title_region", m);
		control.btn_previous_region = Button("btn_previous_region", m, controlObject, "previous_region").gameObject;
		control.btn_next_region = Button("btn_next_region", m, controlObject, "next_region").gameObject;

		// All four mission boxes share this collection. The names come in order: four per region,
		// then eight zombie sprites. For example, with 2 regions the names run from
		// btn_missions_1_1 to btn_missions_2_4, then btn_missions_z_1 to btn_missions_z_8, for 16
		// names in all. With 0 regions, only the eight zombie names remain.
		tk2dSpriteCollectionData sprites = Child("missions_sprites", m).AddComponent<tk2dSpriteCollectionData>();
		List<string> names = new List<string>();
		for (int region = 1; region <= DeadHunter.numero_regiones; region++)
			for (int type = 1; type <= 4; type++) names.Add("btn_missions_" + region + "_" + type);
		for (int zombie = 1; zombie <= 8; zombie++) names.Add("btn_missions_z_" + zombie);
		sprites.spriteNames = names.ToArray();
		control.diary_btn = MissionBox("btn_campaign", m, controlObject, "press_diary_days", sprites);
		control.zombieday_btn = MissionBox("btn_superzombie", m, controlObject, "press_zombies_days", sprites);
		// Only the super-zombie box gets change_sprite_zombie set.
		control.zombieday_btn.change_sprite_zombie = true;
		control.specialday_btn = MissionBox("btn_random", m, controlObject, "press_special_days", sprites);
		control.dailyday_btn = MissionBox("btn_daily", m, controlObject, "press_daily_days", sprites);

		GameObject details = Child("ui_detailedmission", m);
		Transform d = details.transform;
		control.ui_detailedmission_container = details;
		control.type_mission_text = Text("type_mission", d);
		control.number_mission_text = Text("number_mission", d);
		control.description_mission_text = Text("description_mission", d);
		control.reward_mission_text = Text("reward_mission", d);
		control.ui_recommended_container = Child("ui_recommended", d);
		Transform r = control.ui_recommended_container.transform;
		control.ui_equiporecomendado = Text("equipo", r);
		// The recommended-equipment row template has a text, a value and ok/no marks whose
		// renderers start disabled.
		GameObject tag = Child("ui_rec_template", r);
		Text("ui_text", tag.transform);
		Text("ui_value", tag.transform);
		Child("ui_ok", tag.transform).AddComponent<Renderer>().enabled = false;
		Child("ui_no", tag.transform).AddComponent<Renderer>().enabled = false;
		control.ui_recomended_obj_template = tag;
		control.btn_improve_weapon = Button("btn_improve_weapon", d, controlObject, "load_mejora_scene").gameObject;
		tk2dUIItem best = Button("btn_show_best_weapon", d, controlObject, "show_best_weapon");
		control.btn_show_best_Weapon = best.gameObject;
		control.recommended_weapon_text = Text("recommended_weapon", best.transform);
		Loan(control, d);

		control.ui_locked_container = Child("ui_locked", m);
		control.text_lock_description = Text("lock_description", control.ui_locked_container.transform);
		tk2dUIItem play = Button("btn_play", m, controlObject, "play");
		// The play button's sliced sprite and its BoxCollider are stored as separate fields on the
		// control.
		control.btn_play = play.gameObject.AddComponent<tk2dSlicedSprite>();
		control.btn_play_collider = play.gameObject.AddComponent<BoxCollider>();
		control.btn_text = Text("btn_text", play.transform);
		control.btn_editor = Button("btn_editor", m, controlObject, "mode_editor").gameObject;
		Button("btn_notes", m, controlObject, "show_notes");
		Button("btn_back", m, controlObject, "atras");
		Button("btn_mymissions", m, controlObject, "load_mymissions");

		// Each of these loads returns the object built by the matching builder registered in
		// Register.
		control.uiuppermenu_prefab = (GameObject)Resources.Load("Prefabs/UIUpperMenu");
		control.ui_box_accept = (GameObject)Resources.Load("Prefabs/ui_box_accept");
		control.ui_box_aceptar_con_shop = (GameObject)Resources.Load("Prefabs/ui_box_aceptar_con_shop");
		control.ui_box_recomended = (GameObject)Resources.Load("Prefabs/ui_box_recomended");
		control.ui_box_obligatoriobetterweapon = (GameObject)Resources.Load("Prefabs/ui_box_obligatoriobetterweapon");
		control.ui_box_template = (GameObject)Resources.Load("Prefabs/ui_box_changetext");
		new GameObject("admob").AddComponent<admobScript>();
	}

	static btn_missionbox MissionBox(string name, Transform parent, GameObject target, string message,
			tk2dSpriteCollectionData sprites) {
		tk2dUIItem item = Button(name, parent, target, message);
		Transform t = item.transform;
		btn_missionbox box = item.gameObject.AddComponent<btn_missionbox>();
		box.btn_box_sprite = item.gameObject.AddComponent<tk2dSprite>();
		box.btn_box_sprite.Collection = sprites;
		box.btn_box_highlighted_sprite = Child("highlighted", t).AddComponent<tk2dSprite>();
		box.btn_description = Child("description", t);
		box.text_description = Text("text", box.btn_description.transform);
		box.btn_actual_mission_number = Text("number", t);
		box.contador_tiempo = Text("counter", t);
		box.blocked_object = Child("blocked", t);
		box.selected_object = Child("selected", t);
		return box;
	}

	// The loaned weapon's name and bars, and the box that presents the weapon when the container shows.
	static void Loan(MissionControl control, Transform parent) {
		GameObject loan = Child("ui_armamento_cedido", parent);
		control.ui_armamento_cedido_container = loan;
		control.armamento_cedido_name_text = Text("arma_name", loan.transform);
		// The order of the stats gives the order of barras_arma_cedida. Reflection sets the
		// matching show_ field, for example show_zoom for index 2.
		string[] stats = { "power", "stability", "zoom", "capacity" };
		control.barras_arma_cedida = new ProgressBarSelected[stats.Length];
		for (int i = 0; i < stats.Length; i++) {
			GameObject bar = Child("bar_" + stats[i], loan.transform);
			ProgressBarSelected progress = bar.AddComponent<ProgressBarSelected>();
			typeof(ProgressBarSelected).GetField("show_" + stats[i]).SetValue(progress, true);
			progress.value_text = Text("value", bar.transform);
			// Each bar has num_max_status + 1 boxes. If num_max_status were 5, the bar would have
			// six boxes, named box0 to box5.
			progress.boxes = new Renderer[DeadHunter.num_max_status + 1];
			for (int b = 0; b < progress.boxes.Length; b++)
				progress.boxes[b] = Child("box" + b, bar.transform).AddComponent<Renderer>();
			control.barras_arma_cedida[i] = progress;
		}
		GameObject box = Child("ui_box_arma", loan.transform);
		ui_box_arma weapon = box.AddComponent<ui_box_arma>();
		weapon.arma_name = Text("arma_name", box.transform);
		weapon.arma_ref_pos = Child("arma_ref_pos", box.transform).transform;
		Button("btn_shop", box.transform, box, "go_to_weapon_shop");
		Button("btn_close", box.transform, box, "go_to_main_menu");
		// The whole loan block, including the weapon box, is built inactive.
		loan.SetActive(false);
	}

	// The money, gold and energy bar over the menus; here, the energy and its "more energy" window.
	public static GameObject UpperMenu() {
		// Each of the money, gold and rank counters has its text mesh and its control on the same
		// child. HeartsControl sits on the root, which is where the "more energy" window's close
		// button sends "hide_more_energy".
		GameObject upper = new GameObject("UIUpperMenu");
		Text("money", upper.transform).gameObject.AddComponent<moneycontrol>();
		Text("gold", upper.transform).gameObject.AddComponent<goldcontrol>();
		Text("rank", upper.transform).gameObject.AddComponent<rankcontrol>();
		HeartsControl hearts = upper.AddComponent<HeartsControl>();
		hearts.btn_more_energy = Child("btn_more_energy", upper.transform);
		Button("btn_close", hearts.btn_more_energy.transform, upper, "hide_more_energy");
		// The "more energy" window is deactivated after its close button has been wired.
		hearts.btn_more_energy.SetActive(false);
		return upper;
	}

	static GameObject Notes() {
		// Every part of the notes viewer is a direct child of the root, and its buttons send their
		// messages to the root's notes component.
		GameObject root = new GameObject("notes");
		Transform t = root.transform;
		notes viewer = root.AddComponent<notes>();
		viewer.note_obj = Child("note", t);
		viewer.note_title = Text("note_title", t);
		viewer.note_text = Text("note_text", t);
		viewer.locked_text = Text("locked_text", t);
		viewer.locked = Child("locked", t);
		viewer.new_unlocked = Child("new_unlocked", t);
		viewer.btn_left = Button("btn_left", t, root, "previous_note").gameObject;
		viewer.btn_right = Button("btn_right", t, root, "next_note").gameObject;
		Button("btn_close", t, root, "close");
		return root;
	}

	// The boxes that ask to play without the recommended equipment: accept, or go to improve or buy.
	static GameObject AcceptBox(string name, string goMessage) {
		GameObject box = new GameObject(name);
		// The box's refpos child is passed to ui_box_aceptarmision as its reference point.
		box.AddComponent<ui_box_aceptarmision>().refpos = Child("refpos", box.transform).transform;
		Button("btn_accept", box.transform, box, "press_accept");
		Button("btn_go", box.transform, box, goMessage);
		Button("btn_close", box.transform, box, "press_close");
		return box;
	}

	// The boxes of mandatory equipment: no accept; closing hides the box and frees the screen (hideAction).
	static GameObject MandatoryBox(string name, string goMessage) {
		GameObject box = new GameObject(name);
		// The close button sends "hide" to the box itself, where hideAction is added. ui_box_sms
		// gets no fields here.
		box.AddComponent<ui_box_sms>();
		box.AddComponent<hideAction>();
		Button("btn_go", box.transform, box, goMessage);
		Button("btn_close", box.transform, box, "hide");
		return box;
	}

	static GameObject ChangeTextBox() {
		GameObject box = new GameObject("ui_box_changetext");
		// The box holds two text meshes and closes the same way as the mandatory boxes, through
		// hideAction's "hide".
		ui_box_changetext texts = box.AddComponent<ui_box_changetext>();
		texts.texto = Text("texto", box.transform);
		texts.texto2 = Text("texto2", box.transform);
		box.AddComponent<hideAction>();
		Button("btn_close", box.transform, box, "hide");
		return box;
	}
}
