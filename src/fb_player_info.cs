/*
 * Renders one leaderboard row from string fields set elsewhere and toggles its selection.
 * update_info writes position, name and score and styles the row for the signed-in user or for
 * others. It then shows a request or received bubble by situation and applies selection last, so
 * later steps override earlier ones.
 */
using UnityEngine;

public class fb_player_info : MonoBehaviour {
	public DHFacebook myfacebook;
	public string ui_id_string;
	public string ui_pos_string;
	public string ui_name_string;
	public string ui_score_string;
	public int situation;//0=normal; 1= request...; 2= received.
	public string notification_id;

	public tk2dTextMesh ui_pos;
	public tk2dTextMesh ui_name;
	public tk2dTextMesh ui_score;
	public GameObject bubble_received_dog;
	public GameObject bubble_request_dog;
	public GameObject bgbt;
	public bool isselected;
	public GameObject plus;

	void Start () {	
	}
	
	void Update () {	
	}
	public void update_info(){
		ui_pos.text=ui_pos_string;
		ui_pos.Commit();
		// The signed-in user's row gets a localized marker, gradient 0 and no plus button; other
		// rows get gradient 5 and the plus button.
		if(ui_id_string==FBParameters.userId){
			ui_name.text=ui_name_string +" < "+LoadLanguage.gettext("YOU")+string.Empty ;
			ui_name.textureGradient=0;
			ui_score.textureGradient=0;
			plus.SetActive(false);
		}else{
			ui_name.text=ui_name_string;
			ui_name.textureGradient=5;
			ui_score.textureGradient=5;
			plus.SetActive(true);
		}
		ui_name.Commit();
		ui_score.text=ui_score_string;
		ui_score.Commit();

		switch(situation){
			case 0:
			{
				bubble_received_dog.SetActive(false);
				bubble_request_dog.SetActive(false);
				break;
			}
			case 1:
			{
				bubble_received_dog.SetActive(false);
				bubble_request_dog.SetActive(true);
				// Situations 1 and 2 hide the plus button even on another player's row.
				plus.SetActive(false);
				break;
			}
			case 2:
			{
				bubble_received_dog.SetActive(true);
				bubble_request_dog.SetActive(false);
				plus.SetActive(false);
				break;
			}
		}

		// Runs last, so the selected gradient 7 replaces either earlier gradient.
		if(isselected){
			ui_name.textureGradient=7;
			ui_score.textureGradient=7;
			bgbt.SetActive(true);
		}else{
			bgbt.SetActive(false);
		}
	}

	/// <summary>
	/// Only flips the flag and informs myfacebook; the row redraws when update_info is called
	/// again.
	/// </summary>
	public void select_this_player(){
		if(!isselected){
			isselected=true;
			myfacebook.selected_player(ui_id_string);
			Debug.Log("has seleccionado"+ui_name_string);
		}else{
			isselected=false;
			myfacebook.de_selected_player();
		}
	}


}
