// Stand-in for the Camera Path (bezier) plug-in.
// Declarations only where a later issue brings the behaviour (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraPathBezier : MonoBehaviour {
	public void ChangePosition(int index, Vector3 position) { throw new NotImplementedException("playing a mission"); }
	public void ChangePositionAndRotation(int index, Vector3 position, Quaternion rotation) { throw new NotImplementedException("playing a mission"); }
	public void DeletePoint(int index, bool recalculate) { throw new NotImplementedException("playing a mission"); }
}
public class CameraPathBezierAnimator : MonoBehaviour {
	public void Play() { throw new NotImplementedException("playing a mission"); }
}
