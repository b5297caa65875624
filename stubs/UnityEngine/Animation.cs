// Stand-in for Unity 4's legacy Animation and its Animator. The clips and the state machine are engine
// assets: an Animation plays the clips the host gave it by name (nothing moves); an Animator keeps its
// parameters, triggers, speed and enabled flag, and each frame its controller's transitions set its state.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Animation : Behaviour, IEnumerable {
		readonly List<AnimationState> states = new List<AnimationState>();

		public AnimationClip clip { get; set; }

		// null for a clip it does not hold.
		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		public void AddClip(AnimationClip clip, string newName) {
			states.Add(new AnimationState { name = newName, clip = clip, speed = 1 });
			if (this.clip == null) this.clip = clip;
		}

		public bool Play() { return clip != null && Play(clip.name); }

		public bool Play(string animation) {
			AnimationState state = this[animation];
			if (state == null) return false;
			Stop();
			state.enabled = true;
			return true;
		}

		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0; } }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
	}
	public class AnimationClip : Object {
		public WrapMode wrapMode { get; set; }
	}
	public class AnimationState {
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public bool enabled { get; set; }
		public float speed { get; set; }
		public float time { get; set; }
	}
	public class Animator : Behaviour {
		// Each copy of a prefab has its own (not copied by Instantiate).
		[NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		[NonSerialized] readonly HashSet<string> triggers = new HashSet<string>();
		int state;

		public float speed { get; set; } = 1;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		// A name's hash (FNV-1a), the same in every run.
		public static int StringToHash(string name) {
			uint h = 2166136261;
			foreach (char c in name) h = (h ^ c) * 16777619;
			return (int)h;
		}

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) ? (float)v : 0; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { nameHash = state }; }
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }

		// The engine's frame: the first transition whose trigger is set and whose bool matches takes the
		// state machine to its state, using up the trigger.
		internal void Evaluate() {
			if (runtimeAnimatorController == null) return;
			foreach (RuntimeAnimatorController.Transition t in runtimeAnimatorController.transitions) {
				if (!triggers.Contains(t.trigger) || GetBool(t.boolName) != t.boolValue) continue;
				triggers.Remove(t.trigger);
				state = StringToHash(t.toState);
				return;
			}
		}
	}
	// The state machine asset, as far as the host builds it: transitions from any state.
	public class RuntimeAnimatorController : Object {
		internal readonly List<Transition> transitions = new List<Transition>();

		internal class Transition {
			public string trigger, boolName, toState;
			public bool boolValue;
		}

		// Stand-in only: on the trigger, while the bool parameter has the value, the state becomes toState.
		public void AddTransition(string trigger, string boolName, bool boolValue, string toState) {
			transitions.Add(new Transition { trigger = trigger, boolName = boolName, boolValue = boolValue, toState = toState });
		}
	}
	public struct AnimatorStateInfo {
		public int nameHash { get; set; }
	}
	public enum WrapMode { Once }
}
