using UnityEngine;
using System;
using System.Collections.Generic;

public static class LoadIAP {
	public static List<int> IAPCoins = new List<int>();
	public static List<int> IAPPackIcon = new List<int>();
	public static List<string> IAPProducts_title = new List<string>();
}
