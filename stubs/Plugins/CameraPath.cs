// Stand-in for the Camera Path (bezier) plug-in, plain: the path keeps its points (a position and,
// where given, a rotation) and the animator moves its target from point to point in straight lines over
// pathTime seconds through the frame loop (no bezier curves).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraPathBezier : MonoBehaviour {
	// Stand-in only: the points the host gave the path in the editor.
	public List<Vector3> points = new List<Vector3>();
	public List<Quaternion?> rotations = new List<Quaternion?>();

	public void ChangePosition(int index, Vector3 position) { points[index] = position; }
	public void ChangePositionAndRotation(int index, Vector3 position, Quaternion rotation) {
		points[index] = position;
		rotations[index] = rotation;
	}
	public void DeletePoint(int index, bool recalculate) {
		points.RemoveAt(index);
		rotations.RemoveAt(index);
	}
}
public class CameraPathBezierAnimator : MonoBehaviour {
	public CameraPathBezier bezier;
	public Transform animationTarget;
	public float pathTime = 10f;
	float elapsed = -1;

	public void Play() { elapsed = 0; Place(0); }

	void Update() {
		if (elapsed < 0) return;
		elapsed = Math.Min(elapsed + Time.deltaTime, pathTime);
		Place(elapsed / pathTime);
		if (elapsed >= pathTime) elapsed = -1;
	}

	// The point at fraction t of the path, each segment taking the same time; a point's rotation holds from it on.
	void Place(float t) {
		List<Vector3> p = bezier.points;
		float at = t * (p.Count - 1);
		int i = Math.Min((int)at, p.Count - 2);
		animationTarget.position = Vector3.Lerp(p[i], p[i + 1], at - i);
		for (int k = 0; k <= (int)at; k++) {
			if (bezier.rotations[k].HasValue) animationTarget.rotation = bezier.rotations[k].Value;
		}
	}
}
