using UnityEngine;

/// <summary>
/// A mark on the radar: when the radar comes on it blinks (its renderer off and on) a few times, then stays
/// shown.
/// </summary>
public class tk2dRadar : MonoBehaviour {
	public float intervalo = 0.2f;
	public int parpadeos = 3;

	Renderer marca;
	int cambios;

	public void startParpadeo() {
		marca = GetComponent<Renderer>();
		cambios = 0;
		CancelInvoke("parpadeo");
		InvokeRepeating("parpadeo", intervalo, intervalo);
	}

	void parpadeo() {
		cambios++;
		bool terminado = cambios >= parpadeos * 2;
		if (marca) {
			marca.enabled = terminado || cambios % 2 == 0;
		}
		if (terminado) {
			CancelInvoke("parpadeo");
		}
	}
}
