using UnityEngine;

/// <summary>
/// Keeps the music of its object at the music setting.
/// </summary>
public class MusicVolume : MonoBehaviour {
	void Start() {
		updateVolume();
	}

	public void updateVolume() {
		GetComponent<AudioSource>().volume = DeadHunter.music_volumen;
	}
}
