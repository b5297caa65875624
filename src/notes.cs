/*
 * Shows story notes one at a time, loaded as text resources for the current language, with arrows
 * to move between them. Start loads the texts, reads an unlock flag for each note from PlayerPrefs
 * and opens on DeadHunter.show_note_unlocked, the one-based number of a newly unlocked note or 0
 * for none. show redraws the page, and close resets that value and the window flag before
 * destroying the object.
 */
using UnityEngine;
using System.Collections.Generic;
public class notes : MonoBehaviour {
	public GameObject note_obj;
	public tk2dTextMesh note_title;
	public tk2dTextMesh note_text;
	public tk2dTextMesh locked_text;
	public List<string> notas_list;
	public GameObject btn_left;
	public GameObject btn_right;
	private int indice_actual;
	public iTween.EaseType mytipe;
	public List<int> notes_unlocked;
	public GameObject locked;
	public GameObject new_unlocked;
	void Start () {
		notes_unlocked=new List<int>();
		// With show_note_unlocked at 0 this is -1, which show draws as the first note.
		indice_actual=DeadHunter.show_note_unlocked-1;
		
		load_notes();
		for(int i=0;i<notas_list.Count;i++){
			// A missing key reads as 0, which show treats as locked; only 1 unlocks a note.
			notes_unlocked.Add(PlayerPrefs.GetInt("note_"+(i+1)+"_unlocked"));
		}
		show();
		// Spins the note a full turn over 10 seconds after a 5-second delay, repeating.
		iTween.RotateAdd(note_obj,iTween.Hash("z",-360,"time",10,"delay",5,"easetype",mytipe,"looptype",iTween.LoopType.loop));

	}
	
	void Update () {
	
	}

	private void next_note(){
		indice_actual++;
		show();
	}

	private void previous_note(){
		indice_actual--;

		show();
	}

	private void show(){
		if(DeadHunter.show_note_unlocked!=0 && indice_actual==DeadHunter.show_note_unlocked-1){
			new_unlocked.SetActive(true);
		}else{
			new_unlocked.SetActive(false);
		}
	
		// Arrow buttons are set before clamping, so a -1 index counts as the first note.
		if(indice_actual<=0){
			btn_left.SetActive(false);
		}else{
			btn_left.SetActive(true);
		}

		if(indice_actual>=notas_list.Count-1){
			btn_right.SetActive(false);
		}else{
			btn_right.SetActive(true);
		}
		
		if(indice_actual <0){
			indice_actual=0;
		}
		
		// An index past the end is drawn as the last note.
		if(indice_actual>=notas_list.Count){indice_actual=notas_list.Count-1;}
		
		note_title.text=LoadLanguage.gettext("Note")+" "+(indice_actual+1);
		note_title.Commit();

		if(notes_unlocked[indice_actual]==1){
			locked.SetActive(false);
			locked_text.gameObject.SetActive(false);
			note_text.gameObject.SetActive(true);
			note_text.text=notas_list[indice_actual];
			note_text.Commit();
		}else{
			locked_text.gameObject.SetActive(true);
			note_text.gameObject.SetActive(false);
			locked.SetActive(true);
			// Locked notes show a localized hint looked up by number, such as note_3_locked for
			// the third note.
			locked_text.text=LoadLanguage.gettext("note_"+(indice_actual+1)+"_locked");
			locked_text.Commit();
		}
	}
	
	private void load_notes(){
		notas_list=new List<string>();
		// Tries note1 to note19 and keeps each text found, in order, skipping missing ones.
		for(int i=1;i<20;i++){
			string myroute="notes/note"+i+"_"+LoadLanguage.language;
			TextAsset mytext=(TextAsset)Resources.Load(myroute,typeof(TextAsset));
			if(mytext){
				Debug.Log("existe:"+i);
				notas_list.Add(mytext.text);
			}else{
				Debug.Log("NO existe:"+i);
			}
		}
	}

	private void close(){
		DeadHunter.show_note_unlocked=0;
		DeadHunter.is_ui_window_opened=false;
		Destroy(gameObject);
	}
}
