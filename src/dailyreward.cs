/*
 * Shows four upcoming daily rewards and grants the current one. Start takes the day from
 * DeadHunter.actualday, fills each slot with an icon and an amount from the shared
 * daily_reward_type and daily_reward_value tables, and marks a UI window as open. getReward pays
 * out the entry for that same stored day, either through the scene's money or gold counter or by
 * adding to a saved count. It then refreshes every ui_consumibles, clears the window flags and
 * hides the panel.
 */
using UnityEngine;

public class dailyreward : MonoBehaviour {

	public tk2dTextMesh[] reward_values;
	public GameObject[] money_icons;
	public GameObject[] gold_icons;
	public GameObject[] spanky_icons;
	public GameObject[] hollowbullet_icons;
	public GameObject[] radar_icons;
	public GameObject[] dogs_icons;

	private int install_date;
	private int realday;
	private int day;

	void Start () {
		install_date=EncryptedPlayerPrefs.GetInt("install_date");
		updateReward();
		DeadHunter.is_ui_window_opened=true;
	}

	private void updateReward(){
		day=DeadHunter.actualday;

		day=Mathf.Min(day,DeadHunter.daily_reward_type.Length-1);

		// Each of the four slots first hides all six icon kinds, so only the icon matching its
		// type stays visible; the icon arrays and reward_values need at least four entries.
		for(int i=0;i<4;i++){
			money_icons[i].SetActive(false);
			gold_icons[i].SetActive(false);
			spanky_icons[i].SetActive(false);
			hollowbullet_icons[i].SetActive(false);
			radar_icons[i].SetActive(false);
			dogs_icons[i].SetActive(false);
			// Slots past the end of the table repeat the last entry: with seven entries and day 5,
			// the slots show entries 5, 6, 6 and 6.
			int tipo=Mathf.Min(day+i,DeadHunter.daily_reward_type.Length-1);
			// A type outside 1 to 6 leaves every icon hidden but still writes the amount.
			switch(DeadHunter.daily_reward_type[tipo]){
				case 1://money
					money_icons[i].SetActive(true);
					reward_values[i].textureGradient=0;
					break;
				case 2://gold
					gold_icons[i].SetActive(true);
					reward_values[i].textureGradient=7;
					break;
				case 3://spankys
					spanky_icons[i].SetActive(true);
					reward_values[i].textureGradient=7;
					break;
				case 4://ammo
					hollowbullet_icons[i].SetActive(true);
					reward_values[i].textureGradient=7;
					break;
				case 5://radar
					radar_icons[i].SetActive(true);
					reward_values[i].textureGradient=7;
					break;
				case 6://dogs
					dogs_icons[i].SetActive(true);
					reward_values[i].textureGradient=0;
					break;
			}
			
			reward_values[i].text=DeadHunter.daily_reward_value[tipo]+string.Empty;
			reward_values[i].Commit();
		}
	}

	private void getReward(){
		DeadHunter.is_ui_window_opened=false;
		DeadHunter.show_daily_reward=false;
		// Uses the day clamped in updateReward, so the granted entry is the one in the first slot
		// shown.
		switch(DeadHunter.daily_reward_type[day]){
			case 1://money
				moneycontrol mymoneycontrol=GameObject.FindObjectOfType<moneycontrol>();			
				// With no counter object in the scene the money or gold reward is skipped, though
				// the window flags are already cleared.
				if(mymoneycontrol){
					mymoneycontrol.sumacoins(DeadHunter.daily_reward_value[day],true);
				}
				break;
			case 2://gold
				goldcontrol mygoldcontrol=GameObject.FindObjectOfType<goldcontrol>();
				if(mygoldcontrol){
					mygoldcontrol.sumacoins(DeadHunter.daily_reward_value[day],false);
				}
				break;
			case 3://spankys
				int myspanky_already=SaveLoadData.loadInt("spankys");
				int mytotal=myspanky_already+DeadHunter.daily_reward_value[day];
				SaveLoadData.saveInt("spankys",mytotal,false);
				break;
			case 4://ammo
				int myammo_already=SaveLoadData.loadInt("bullets_hollow");
				int mytotal3=myammo_already+DeadHunter.daily_reward_value[day];
				SaveLoadData.saveInt("bullets_hollow",mytotal3,false);
				break;
			case 5://radar
				int myradar_already=SaveLoadData.loadInt("radarcells");
				int mytotal2=myradar_already+DeadHunter.daily_reward_value[day];
				SaveLoadData.saveInt("radarcells",mytotal2,false);
				break;
			case 6://dogs
				int mydogsalready=SaveLoadData.loadInt("dogs_received");
				int mytotal4=mydogsalready+DeadHunter.daily_reward_value[day];
				SaveLoadData.saveInt("dogs_received",mytotal4,false);
				break;
		}

		foreach(ui_consumibles myui in FindObjectsOfType<ui_consumibles>()){
			myui.update_values();
		}
		gameObject.SetActive(false);
	}
	
	void Update () {
	
	}

	long convert_seconds(System.DateTime mytime){
		System.DateTime start = new System.DateTime (1970, 1, 1, 0, 0, 0, 0);
		System.TimeSpan diff = mytime - start;
		// Whole seconds since the start time built above; a span of 1 day and 2 hours gives 86400
		// + 7200 = 93600.
		return ((diff.Days*86400)+(diff.Hours*3600)+(diff.Minutes*60)+(diff.Seconds));
	}
}
