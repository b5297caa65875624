using UnityEngine;
using System;
using System.Collections.Generic;

public class AutoFireCS : MonoBehaviour {
	public void action_recarga() { throw new NotImplementedException("power-ups"); }
	public void add_dogs_from_fb() { throw new NotImplementedException("Facebook and Google Play"); }
	public void add_zombie_panels_zombies() { throw new NotImplementedException("playing a mission"); }
	public void alerta_panel_zombies() { throw new NotImplementedException("power-ups"); }
	public bool allow_dogs;
	public bool allow_hollows;
	public bool allow_radar;
	public bool allow_spankys;
	public bool allow_swap_weapon;
	public bool endgame;
	public void final(bool completed) { throw new NotImplementedException("power-ups"); }
	public Renderer gui_zoom_mirilla;
	public void humano_atacado() { throw new NotImplementedException("playing a mission"); }
	public Vector3 initialmouseposition;
	public bool is_scroll_zooming;
	public bool isfiring;
	public Vector3 lastzombiemordiendo_pos;
	public bool login_to_fb_opened;
	public Vector3 look_position;
	public float move_sensibilidad;
	public Transform mytransform;
	public event Action OnEndGame;
	public bool open_question_powerups;
	public Transform player;
	public Vector3 playerPOS;
	public float posX;
	public float posY;
	public int spawnID;
	public SpawnPlayerValues[] spawnplayervalues;
	public void startgame() { throw new NotImplementedException("playing a mission"); }
	public GameObject ui_aceptar_powerup;
	public GameObject ui_comprar_mas;
	public void update_powers_from_secretbox() { throw new NotImplementedException("playing a mission"); }
}
