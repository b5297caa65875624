// Stand-in for the iTween tweening plug-in: each call adds a tween to its target that the frame loop
// runs, linearly, over "time" seconds after "delay", once or in a loop / ping-pong; a new tween of the
// same kind on an object replaces the running one. ValueTo hands each value to the "onupdate" method.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear }
	public enum LoopType { none, loop, pingPong }

	string kind, onupdate;
	float delay, time, elapsed;
	LoopType looptype;
	bool backwards;
	Vector3 from, to;
	Quaternion start;
	Color fromColor, toColor;

	public static Hashtable Hash(params object[] args) {
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		Vector3 p = target.transform.position;
		Launch(target, "move", args, p, Axes(args, p));
	}

	public static void MoveFrom(GameObject target, Hashtable args) {
		Vector3 p = target.transform.position;
		target.transform.position = Axes(args, p);
		Launch(target, "move", args, target.transform.position, p);
	}

	public static void RotateAdd(GameObject target, Hashtable args) {
		Launch(target, "rotate", args, Vector3.zero, Axes(args, Vector3.zero)).start = target.transform.localRotation;
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		Vector3 s = target.transform.localScale;
		Launch(target, "scale", args, s, Axes(args, s));
	}

	public static void ValueTo(GameObject target, Hashtable args) {
		iTween tween = Launch(target, "value", args, Vector3.zero, Vector3.zero);
		// Only Color values are handled here, unlike iTween's ValueTo, which also tweens floats
		// and vectors.
		tween.fromColor = (Color)args["from"];
		tween.toColor = (Color)args["to"];
		tween.onupdate = (string)args["onupdate"];
	}

	static Vector3 Axes(Hashtable args, Vector3 v) {
		// Only the "x", "y" and "z" keys are read, unlike iTween, which also takes a whole vector
		// under keys such as "position".
		return new Vector3(Number(args, "x", v.x), Number(args, "y", v.y), Number(args, "z", v.z));
	}

	static float Number(Hashtable args, string key, float otherwise) {
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	static iTween Launch(GameObject target, string kind, Hashtable args, Vector3 from, Vector3 to) {
		foreach (iTween running in target.GetComponents<iTween>()) {
			if (running.kind != kind) continue;
			running.enabled = false;
			Destroy(running);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.from = from;
		tween.to = to;
		tween.time = Number(args, "time", 1f);
		tween.delay = Number(args, "delay", 0f);
		if (args.ContainsKey("looptype")) tween.looptype = (LoopType)args["looptype"];
		return tween;
	}

	void Update() {
		if (delay > 0) { delay -= Time.deltaTime; return; }
		elapsed += Time.deltaTime;
		// Every tween runs linearly here and ignores any "easetype", unlike iTween, whose default
		// ease is easeOutExpo.
		float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
		Apply(backwards ? 1f - t : t);
		if (elapsed < time) return;
		if (looptype == LoopType.none) { enabled = false; Destroy(this); return; }
		elapsed = time > 0 ? elapsed - time : 0;
		if (looptype == LoopType.pingPong) backwards = !backwards;
	}

	void Apply(float t) {
		Vector3 v = Vector3.Lerp(from, to, t);
		switch (kind) {
			case "move": transform.position = v; break;
			case "rotate": transform.localRotation = start * Quaternion.Euler(v); break;
			case "scale": transform.localScale = v; break;
			case "value":
				Color c = new Color(fromColor.r + (toColor.r - fromColor.r) * t, fromColor.g + (toColor.g - fromColor.g) * t,
					fromColor.b + (toColor.b - fromColor.b) * t, fromColor.a + (toColor.a - fromColor.a) * t);
				gameObject.SendMessage(onupdate, c, SendMessageOptions.DontRequireReceiver);
				break;
		}
	}
}
