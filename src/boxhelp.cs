using UnityEngine;

/// <summary>
/// A breakable box that, when shot, opens a reward window with a prize type and amount chosen at
/// Start.
/// </summary>
public class boxhelp : MonoBehaviour {
	
	public bool isActive=true;
	public GameObject boxhelp_ui_prefab;
	public Material mymaterial;
	public GameObject particles;



	int tipo_premio;
	int premio_valor;
	public bool reload_after=false;
	public int oldstatus=0;



	// Use this for initialization
	void Start () {

		
		// The int Range upper bound is exclusive, so any series entry may be picked.
		int rand = Random.Range (0, DeadHunter.secretbox_master_types_series.Length);
		tipo_premio = DeadHunter.secretbox_master_types_series [rand];
		
		if (tipo_premio == 0) {

			// Early missions of type 1 allow a money prize down to 0 instead of the minimum.
			if(LoadMission.mission_id<10 && LoadMission.mission_type==1)
			{
				premio_valor = Random.Range (0,DeadHunter.secretbox_max_money);
			}else{
				premio_valor = Random.Range (DeadHunter.secretbox_min_money,DeadHunter.secretbox_max_money);
			}
			
		} else {
			premio_valor = DeadHunter.secretbox_max_other [Random.Range (0, DeadHunter.secretbox_max_other.Length)];
		}
		// The secret boxes' multiplier (saved "multiplier_secretbox", read by the menu) multiplies every prize.
		premio_valor = premio_valor * DeadHunter.multiplier_secretbox;
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
			
	
			
	}

	public void desactivarCaja(Vector3 fuerza,Vector3 punto, bool should_reload){

		// Only the first hit opens the window; later hits still push the box and hide particles.
		if (isActive) {

						isActive = false;

						if (should_reload) {
								reload_after = true;
						}
						
			// Window opens half a second after the hit.
			Invoke ("abrir_ui", 0.5f);
				}

		if (particles) {
			particles.SetActive(false);
		}
		
		if (rigidbody) {
						rigidbody.AddForceAtPosition (15f * fuerza, punto, ForceMode.Impulse);
		}


		
	

				}

	void abrir_ui(){

		GameObject new_box = Instantiate (boxhelp_ui_prefab)as GameObject;
		
		//BOXHELP MASTER TYPES
		//0 green-Money
		//1 brown-Gold Coin 
		//2 Blue-Spanky's
		//3 Pink-Super Bullets
		
		boxhelp_ui myboxnew = new_box.GetComponent<boxhelp_ui>();
		if (myboxnew) {
			myboxnew.tipo_premio=tipo_premio;
			myboxnew.premio_valor=premio_valor;
			myboxnew.reload_after = reload_after;
			myboxnew.oldstatus = oldstatus;

				}


	}

}
