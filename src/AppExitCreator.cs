/*
 * Creates the AppExit prefab only when none exists, then destroys itself.
 */
using UnityEngine;

public class AppExitCreator : MonoBehaviour {
	public GameObject AppExitPrefab;
	// Use this for initialization
	void Start () {
		if (!FindObjectOfType<AppExit>()){
			GameObject go = Instantiate(AppExitPrefab) as GameObject;
			go.name = "AppExit";
		}
		Destroy(gameObject);
	}
}
