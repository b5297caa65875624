/*
 * Destroys its game object after timetodestroy seconds and, when hidingsoftly is set, first fades
 * it by lowering the material's alpha every 0.1 seconds during the last second.
 */
using UnityEngine;

public class AutoDestruction : MonoBehaviour {
    
	public float timetodestroy;
    public bool hidingsoftly;
	// Use this when starting
	void Start () {
        Invoke ("destruction", timetodestroy);
        if (hidingsoftly && timetodestroy > 1) {
            InvokeRepeating ("hiding", timetodestroy-1, 0.1f);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void hiding() {
        // Ten steps of 0.1 take an alpha of 1 down to 0 within that second.
        transform.renderer.material.color -= new Color (0, 0, 0, 0.1f);
    }

    void destruction() {
        if (hidingsoftly) {
            CancelInvoke ("hiding");
        }
        Destroy (gameObject);
    }
}
