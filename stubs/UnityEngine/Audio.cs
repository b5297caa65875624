// Stand-in for Unity 4's audio API: a source keeps its clip, volume and whether it plays; nothing sounds.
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
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}
}
