// Stand-in for Unity 4's WWW and WWWForm (HTTP requests).
// Declarations only where a later issue brings the behaviour (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class WWW {
		public WWW(string url) { throw new NotImplementedException("network"); }
		public WWW(string url, WWWForm form) { throw new NotImplementedException("network"); }
		public string text { get; set; }
		public byte[] bytes { get; set; }
		public float uploadProgress { get; set; }
		public string error { get; set; }
		public bool isDone { get; set; }
	}
	public class WWWForm {
		public void AddField(string fieldName, string value) { throw new NotImplementedException("network"); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { throw new NotImplementedException("network"); }
	}
}
