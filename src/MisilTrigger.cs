/*
 * Handles a missile blast as a growing sphere trigger. Every target hit while it grows is pushed
 * by ragdoll force. Zombies are counted once each and humans per entry, and when the sphere
 * reaches full size the result is scored once: any human hit ends the mission as a failure,
 * otherwise the zombie kills are added and can complete the objective.
 */
using UnityEngine;
using System.Collections.Generic;

public class MisilTrigger : MonoBehaviour {
	
	
	public SphereCollider col;
	private Transform mytr;
	public AutoFireCS myautofire;
	
	/// <summary>
	/// Guard so the result is scored once even if check_resultado is called again.
	/// </summary>
	private bool unavez=false;
	
	private int humanos_alcanzados=0;
	private int zombies_alcanzados=0;
	
	/// <summary>
	/// Zombies already counted, so one zombie entering the trigger through several colliders adds
	/// only one kill.
	/// </summary>
	private List<PersonControl2> zombies_control;
	
	public ParticleSystem[] ondasystem;
	
	private float radio_onda=5.0f;
	private float ratio_crecimiento = 0.5f;
	
	void Start(){
		mytr = transform;
		zombies_control=new List<PersonControl2>();
		
		myautofire=FindObjectOfType(typeof(AutoFireCS)) as AutoFireCS;
		
		// Particle sizes scale with the capacity upgrade level, at least 1, while the blast radius
		// is capacity times 0.75, e.g. capacity 8 gives a radius of 6.
		int muliplier_bomba=Mathf.Max(1,Weapon.selected_status_upgrade_capacity);
		Debug.Log("muliplier_bomba:"+Weapon.selected_actual_capacity);
		radio_onda=Weapon.selected_actual_capacity * 0.75f;
		foreach (var onda in ondasystem) {
			onda.startSize=onda.startSize*muliplier_bomba;
		}
		InvokeRepeating ("grow", 0.01f, 0.025f);
	}
	
	void grow() {
		
		// The radius grows 0.5 every 0.025 s; growing from 0 to a radius of 6 takes 12 ticks. The
		// collider is then disabled so no more hits arrive after scoring.
		col.radius+= ratio_crecimiento;
		if (col.radius >=radio_onda) {
			CancelInvoke("grow");
			check_resultado();
			
			col.enabled = false;
		}
		
	}
	
	void check_resultado() {
		
		
		
		Debug.Log("check_resultaod"+zombies_alcanzados);
		
		if (unavez) {
			return;
		}
		
		unavez=true;
		
		// A human hit outranks any zombie kills: the mission ends as a failure and the zombies are
		// not scored.
		if (humanos_alcanzados > 0){
			DeadHunter.has_disparado_humano=true;
			Debug.Log("HAS ALCANZADO  A UN HUMANO CON EL MISIL!!");
			myautofire.final(false);
			
			myautofire.endgame=true;
		}
		else {
			if(zombies_alcanzados>0) {
				
				DeadHunter.zombies_objetivo+=zombies_alcanzados;
				
				DeadHunter.zombies_died+=zombies_alcanzados;
				
				// The objective counter is capped at the mission target, while zombies_died and
				// the statistics keep the full count.
				DeadHunter.zombies_objetivo=Mathf.Min(DeadHunter.zombies_objetivo,LoadMission.mission_zombies_objetive);
				
				Metricas.estadisticas_saveIntIncremental("zombies_killed_bymissiles",zombies_alcanzados);
				Metricas.estadisticas_saveIntIncremental("zombies_killed",zombies_alcanzados);
				SaveLoadData.saveIntIncremental("zombies_killed",zombies_alcanzados);            
				myautofire.alerta_panel_zombies();

				if(DeadHunter.zombies_objetivo>=LoadMission.mission_zombies_objetive		
				   && !myautofire.endgame){
					myautofire.endgame=true;

					myautofire.CancelInvoke("disparar");
					
					Debug.Log("OBJETIVO ALCANZADO CON MISILES");
					
					myautofire.final(true);
					
					
					
					return;
				}
			}
		}
		
	}
	
	void OnTriggerEnter(Collider other){

		if (other.gameObject.layer==13) {//balazobjetivo=13

			PersonControl2 control = other.transform.root.GetComponent<PersonControl2>();
			if(control){

				// The push direction is the unit vector from the blast centre to the target,
				// raised by 5 units so bodies are thrown upward.
				Vector3 difference=other.transform.position-mytr.position+Vector3.up*5.0f;
	     		Vector3 Direction=difference/difference.magnitude;

				if(!control.isdead){//no informar de que se ha alcanzado porque no interesa al dispador
					if(!control.ishuman && !zombies_control.Contains(control)) {
						zombies_control.Add(control);
						zombies_alcanzados++;
					}
					else if(control.ishuman && !myautofire.endgame){
						humanos_alcanzados++;
					}
					
				}

				// Force is applied to every matching body, dead or alive, at 1.5 times the
				// selected weapon's shot force.
				control.activaBody(Weapon.selected_actual_power,2.0f,1.5f*Weapon.forceShoot[Weapon.id_arma_selected]*Direction,control.pecho,mytr.position,3);
			}

		}
		
	}
	
	void Update(){

		
	}
}
