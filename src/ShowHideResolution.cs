using UnityEngine;

public class ShowHideResolution : MonoBehaviour {

	public DeadHunter.calidad hideOnCalidad;

    void Awake()
    {
        // Runs in Awake, so the object is hidden before Start when the current quality matches.
        if (DeadHunter.resolucion == hideOnCalidad)
        {
            gameObject.SetActive(false);
        }
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
