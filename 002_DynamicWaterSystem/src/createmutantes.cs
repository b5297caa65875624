using UnityEngine;
using System;
using System.Collections.Generic;

public class createmutantes : MonoBehaviour {
	public void activarZombies() { throw new NotImplementedException("playing a mission"); }
	public void freezeAllanimations() { throw new NotImplementedException("playing a mission"); }
	public void UnfreezeAllanimations() { throw new NotImplementedException("playing a mission"); }
	public List<GameObject> human_warnings = new List<GameObject>();
	public List<PersonControl2> humanPersonControl = new List<PersonControl2>();
	public List<Transform> humanstr = new List<Transform>();
	public List<GameObject> warnings_orientations = new List<GameObject>();
	public List<GameObject> warnings_orientations_w = new List<GameObject>();
	public List<GameObject> zombiesObjetive = new List<GameObject>();
	public List<PersonControl2> zombiesPersonControl = new List<PersonControl2>();
	public List<Transform> zombiestr = new List<Transform>();
}
