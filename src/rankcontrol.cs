using UnityEngine;

/// <summary>
/// The player's rank points ("rank"): suma adds and saves them at once, and the shown value counts up
/// to the new total over the given time.
/// </summary>
public class rankcontrol : MonoBehaviour {
	private tk2dTextMesh rank_text;
	private int actual_rank;
	private int shown_rank;
	private int step;

	void Start() {
		rank_text = GetComponent<tk2dTextMesh>();
		actual_rank = SaveLoadData.loadInt("rank", 0);
		show(actual_rank);
	}

	public void suma(int amount, float time, bool savingtofile) {
		shown_rank = SaveLoadData.loadInt("rank", 0);
		actual_rank = shown_rank + amount;
		SaveLoadData.saveInt("rank", actual_rank, savingtofile);
		// One step every 0.05 s; for example, 20 points over 0.5 s go up by 2.
		step = Mathf.Max(1, (int)(amount / Mathf.Max(1, time / 0.05f)));
		CancelInvoke("sumando");
		InvokeRepeating("sumando", 0.05f, 0.05f);
	}

	void sumando() {
		shown_rank = Mathf.Min(shown_rank + step, actual_rank);
		if (shown_rank >= actual_rank) {
			CancelInvoke("sumando");
		}
		show(shown_rank);
	}

	void show(int value) {
		rank_text.text = value + string.Empty;
		rank_text.Commit();
	}
}
