using UnityEngine;
using System;
using System.Collections.Generic;

public class tk2dRadar : MonoBehaviour {
	public void startParpadeo() { throw new NotImplementedException("power-ups"); }
}
