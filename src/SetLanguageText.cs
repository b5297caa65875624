/*
 * Fills a tk2d text with the current language's string for textKey, on Start and on each enable.
 * When the string is longer than maxCharacters, it narrows the text so it fits the width captured
 * in Awake.
 */
using UnityEngine;

public class SetLanguageText : MonoBehaviour {

	public string textKey;
	public tk2dTextMesh tk2dtext;

	public bool repeatontime;

	Bounds mybound;
	public float maxCharacters = 70;
	// Use this for initialization
	void OnEnable () {
		updatetext ();
		if (repeatontime) {
			Invoke ("updatetext", 0.1f);
		}
	}

	void Awake(){
		mybound = tk2dtext.renderer.bounds;
	}

	void Start() {
		updatetext ();
	}

	void updatetext(){
		string textvalue = LoadLanguage.gettext (textKey);
		if (tk2dtext) {
			tk2dtext.text = textvalue;
			tk2dtext.Commit ();

			if(textvalue.Length > maxCharacters){
				// The new x scale is the original width times the current scale divided by the
				// current width. For example, an original width of 2, now 4 wide at scale 1, gives
				// a scale of 0.5.
				float x = mybound.size.x*tk2dtext.scale.x/tk2dtext.renderer.bounds.size.x;
				tk2dtext.scale = new Vector3(x, tk2dtext.scale.y, tk2dtext.scale.z);
				tk2dtext.Commit();
			}
			
		}
	}
}
