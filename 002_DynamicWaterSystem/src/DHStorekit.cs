using UnityEngine;
using System;
using System.Collections.Generic;

public class DHStorekit : MonoBehaviour {
	public void buyproduct(string productIdentifier) { throw new NotImplementedException("shop"); }
	public void pre_load_store(int tipomoneda, GameObject caller) { throw new NotImplementedException("shop"); }
	public GameObject ui_purchasing_process;
}
