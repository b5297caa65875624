using UnityEngine;
using System;
using System.Collections.Generic;

public class ModeEditor : MonoBehaviour {
	public void delete_character(int uniqueID) { throw new NotImplementedException("editor"); }
	public void select_character(int uniqueID, bool iszombie) { throw new NotImplementedException("editor"); }
	public void select_mission_file(string filename, GameObject caller) { throw new NotImplementedException("editor"); }
}
