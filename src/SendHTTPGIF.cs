/*
 * Sends one GET request that carries the static player fields and every saved transaction as query
 * parameters, then waits for it to finish. When sentFile is true, nothing is sent. SendWWWData is
 * an IEnumerator, so it has to be run as a coroutine.
 */
using UnityEngine;
using System.Collections;

public class SendHTTPGIF : MonoBehaviour {
	public static string gold;
	public static string coins;
	public static string email;
	public static string dinerogastado;
	public static bool sentFile;
	public static string lastmissionplayed;
	public static string lastmissionunlocked;
	public static string idplayer=null;
	void Start () {
	}
	
	void Update () {
	
	}
	
	public static IEnumerator SendWWWData() {		
		if(sentFile==true)
		{
			yield return null;
		}
		else
		{
		string transactions=string.Empty;
		int contador=SaveLoadData.loadInt("transactions",0);
		if (contador>0)
		{
			// Saved keys are numbered from 1 up to the stored count. A count of 2 appends
			// "&transaction1=...&transaction2=...", and a count of 0 appends nothing.
			for(int i=1;i<=contador;i++)
			{
				transactions=transactions+"&transaction"+i+"="+SaveLoadData.loadString("transaction_"+i,string.Empty);

			}

		}
		var url = "http://logs.example/1.bmp?id="+idplayer+
			"&mail="+email+"&gold="+gold+
			"&coins="+coins+"&dinerogastado="+dinerogastado+
			"&ultimamisionjugada="+lastmissionplayed+
			"&ultimamisiondesbloqueada="+lastmissionunlocked+string.Empty
			+transactions;
		var w = new WWW(url);
		yield return w;
		if (w.error != null)
		{
		}
		}
	}

}
