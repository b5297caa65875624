// Stand-in for Unity 4's MonoBehaviour: Invoke/InvokeRepeating/CancelInvoke and coroutines by name
// or IEnumerator, run by the frame loop of EngineHost; and the yield instructions they wait on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool awoken, started;
		[NonSerialized] internal readonly List<Invocation> invocations = new List<Invocation>();
		[NonSerialized] internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		internal class Invocation { public string method; public float at, repeat; }

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) {
			invocations.Add(new Invocation { method = methodName, at = Time.time + time, repeat = -1 });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			invocations.Add(new Invocation { method = methodName, at = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke() { invocations.Clear(); }
		public void CancelInvoke(string methodName) { invocations.RemoveAll(i => i.method == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) {
			var co = new Coroutine(routine);
			coroutines.Add(co);
			co.Step(this);
			return co;
		}

		public Coroutine StartCoroutine(string methodName, object value) {
			MethodInfo m = Find(methodName, value);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return StartCoroutine((IEnumerator)m.Invoke(this, value == null ? null : new[] { value }));
		}

		internal MethodInfo Find(string methodName, object value) {
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(flags | BindingFlags.DeclaredOnly)) {
					if (m.Name != methodName) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0 || (ps.Length == 1 && (value == null || ps[0].ParameterType.IsInstanceOfType(value)))) return m;
				}
			}
			return null;
		}

		// Calls a message by name (private methods too), with its argument if it takes one.
		internal bool CallByName(string methodName, object value) {
			MethodInfo m = Find(methodName, value);
			if (m == null) return false;
			object result = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			if (result is IEnumerator routine) StartCoroutine(routine);
			return true;
		}
	}

	public class YieldInstruction {
		internal virtual bool keepWaiting { get { return false; } }
	}

	public sealed class WaitForSeconds : YieldInstruction {
		readonly float until;
		/// <summary>
		/// The wait is timed from when the object is made, so a WaitForSeconds built early or
		/// reused ends sooner than asked; Unity times it from the moment the coroutine yields it.
		/// </summary>
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
		internal override bool keepWaiting { get { return Time.time < until; } }
	}

	public class AsyncOperation : YieldInstruction {
		public bool isDone { get; internal set; }
		/// <summary>
		/// Progress is a fixed 0.9 until the operation is done and then 1, whereas Unity reports a
		/// value that rises as the load goes on.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0.9f; } }
		internal override bool keepWaiting { get { return !isDone; } }
	}

	public sealed class Coroutine : YieldInstruction {
		readonly Stack<IEnumerator> routine = new Stack<IEnumerator>();
		internal bool done;
		internal int steppedFrame = -1;
		object waitingOn;

		internal Coroutine(IEnumerator routine) { this.routine.Push(routine); }

		internal override bool keepWaiting { get { return !done; } }

		internal bool Waiting {
			get {
				if (waitingOn is YieldInstruction y) return y.keepWaiting;
				if (waitingOn is WWW w) return !w.isDone;
				return false;
			}
		}

		// Runs the routine until its next yield; null, a number or anything unknown waits one frame.
		internal void Step(MonoBehaviour owner) {
			steppedFrame = Time.frameCount;
			while (!done) {
				IEnumerator top = routine.Peek();
				if (!top.MoveNext()) {
					routine.Pop();
					if (routine.Count == 0) { done = true; owner.coroutines.Remove(this); }
					continue;
				}
				if (top.Current is IEnumerator nested) { routine.Push(nested); continue; }
				waitingOn = top.Current;
				return;
			}
		}
	}
}
