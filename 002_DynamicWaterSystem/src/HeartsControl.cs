using UnityEngine;
using System;
using System.Collections.Generic;

public class HeartsControl : MonoBehaviour {
	public int actual_hearts;
	public GameObject btn_more_energy;
	public void check_energy_flurry() { throw new NotImplementedException("playing a mission"); }
	public void delete_heart() { throw new NotImplementedException("missions screen"); }
	public bool presstoplay;
	public void show_more_energy() { throw new NotImplementedException("missions screen"); }
}
