// Stand-in for Unity 4's legacy Animation and its Animator.
// Declarations only where a later issue brings the behaviour (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Animation : Behaviour, IEnumerable {
		public AnimationState this[string name] { get { throw new NotImplementedException("playing a mission"); } }
		public bool Play() { throw new NotImplementedException("power-ups"); }
		public bool Play(string animation) { throw new NotImplementedException("power-ups"); }
		public void Stop() { throw new NotImplementedException("playing a mission"); }
		public AnimationClip GetClip(string name) { throw new NotImplementedException("power-ups"); }
		public IEnumerator GetEnumerator() { throw new NotImplementedException("playing a mission"); }
	}
	public class AnimationClip : Object {
		public WrapMode wrapMode { get; set; }
	}
	public class AnimationState {
		public float speed { get; set; }
		public float time { get; set; }
	}
	public class Animator : Behaviour {
		public float speed { get; set; }
		public static int StringToHash(string name) { throw new NotImplementedException("playing a mission"); }
		public void SetBool(string name, bool value) { throw new NotImplementedException("playing a mission"); }
		public bool GetBool(string name) { throw new NotImplementedException("playing a mission"); }
		public void SetFloat(string name, float value) { throw new NotImplementedException("playing a mission"); }
		public void SetInteger(string name, int value) { throw new NotImplementedException("playing a mission"); }
		public void SetTrigger(string name) { throw new NotImplementedException("playing a mission"); }
		public void ResetTrigger(string name) { throw new NotImplementedException("playing a mission"); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { throw new NotImplementedException("playing a mission"); }
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { throw new NotImplementedException("playing a mission"); }
	}
	public struct AnimatorStateInfo {
		public int nameHash { get; set; }
	}
	public enum WrapMode { Once }
}
