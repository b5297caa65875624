/*
 * Keeps its object across scene loads and logs each URL passed to OnCustomURL.
 */
using UnityEngine;

public class URLManager : MonoBehaviour {
	
	public URLManager () {
	}
	
	void Start () {

		DontDestroyOnLoad (this);
	}
	
	void Update () {
	}
	
	public void OnCustomURL (string url) {
		Debug.Log ("OnCustomURL = " + url);
	}
}
