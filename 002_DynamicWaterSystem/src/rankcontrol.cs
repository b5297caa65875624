using UnityEngine;
using System;
using System.Collections.Generic;

public class rankcontrol : MonoBehaviour {
	public void suma(int amount, float time, bool flag) { throw new NotImplementedException("playing a mission"); }
}
