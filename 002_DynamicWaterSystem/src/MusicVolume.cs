using UnityEngine;
using System;
using System.Collections.Generic;

public class MusicVolume : MonoBehaviour {
	public void updateVolume() { throw new NotImplementedException("main menu"); }
}
