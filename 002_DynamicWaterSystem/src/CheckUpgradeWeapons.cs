using UnityEngine;
using System;
using System.Collections.Generic;

public class CheckUpgradeWeapons : MonoBehaviour {
	public GameObject uibtn;
	public void updateCheckings() { throw new NotImplementedException("shop"); }
	public void upgrade_now(int weapon_id, string mejora) { throw new NotImplementedException("shop"); }
	public List<int> weapon_future_status = new List<int>();
	public List<int> weapon_id = new List<int>();
	public List<string> weapon_mejora = new List<string>();
}
