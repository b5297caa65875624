/*
 * Declares the interstitial ad entry points with empty bodies, so calling any of them does
 * nothing.
 */
using UnityEngine;

public class admobScript : MonoBehaviour
{
    
    // Use this for initialization
    void Start ()
    {
	  
    }

    public void check_if_show_instertitial ()
    {

    }

    public void request_instertitial ()
    {
	
    }

    public void show_instertitial ()
    {

    }
	
}
