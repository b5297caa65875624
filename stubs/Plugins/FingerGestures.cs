// Stand-in for the FingerGestures input plug-in: its gesture and finger events, which the host builds
// and delivers as Unity messages (OnSwipe, OnFingerDown, OnFingerMove, OnFingerUp) as its recognizers do.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FingerGestures : MonoBehaviour {
	public class Finger {
		public int Index { get; set; }
		public Vector2 DeltaPosition { get; set; }
	}
	public enum SwipeDirection { Right, Left }
}
public class FingerEvent {
	public FingerGestures.Finger Finger { get; set; }
}
public class FingerDownEvent : FingerEvent {
}
public class FingerUpEvent : FingerEvent {
}
public class FingerMotionEvent : FingerEvent {
	public FingerMotionPhase Phase { get; set; }
}
public enum FingerMotionPhase { Started, Updated, Ended }
public class SwipeGesture {
	public FingerGestures.SwipeDirection Direction { get; set; }
}
