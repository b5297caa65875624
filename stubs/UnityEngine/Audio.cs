// Stand-in for Unity 4's audio API.
// Declarations only where a later issue brings the behaviour (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class AudioClip : Object {
	}
	public class AudioSource : Behaviour {
		public AudioClip clip { get; set; }
		public bool mute { get; set; }
		public float pan { get; set; }
		public float volume { get; set; }
		public void Play() { throw new NotImplementedException("main menu"); }
		public void Stop() { throw new NotImplementedException("playing a mission"); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { throw new NotImplementedException("playing a mission"); }
	}
}
