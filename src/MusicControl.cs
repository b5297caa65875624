using UnityEngine;

public class MusicControl : MonoBehaviour {
	private AudioSource myaudio;
	public AudioClip[] clips;
	void Awake () {
		myaudio = GetComponent<AudioSource>();
		if(myaudio){
			// The integer Range excludes the maximum, so any index from 0 to Length - 1 can be
			// picked. An empty clips array throws here.
			myaudio.clip = clips[Random.Range(0,clips.Length)];
			
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	

	// Update is called once per frame
	void Update () {
	
	}
}
