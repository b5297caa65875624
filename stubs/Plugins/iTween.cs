// Stand-in for the iTween tweening plug-in.
// Declarations only where a later issue brings the behaviour (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {
	public static Hashtable Hash(params object[] args) { throw new NotImplementedException("main menu"); }
	public static void MoveTo(GameObject target, Hashtable args) { throw new NotImplementedException("main menu"); }
	public static void MoveFrom(GameObject target, Hashtable args) { throw new NotImplementedException("playing a mission"); }
	public static void RotateAdd(GameObject target, Hashtable args) { throw new NotImplementedException("main menu"); }
	public static void ScaleTo(GameObject target, Hashtable args) { throw new NotImplementedException("playing a mission"); }
	public static void ValueTo(GameObject target, Hashtable args) { throw new NotImplementedException("main menu"); }
	public enum EaseType { linear }
	public enum LoopType { loop, pingPong }
}
