// Stand-in for the Prime31 helpers of its Facebook plug-in (namespace Prime31).
// Declarations only where a later issue brings the behaviour (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Prime31 {
	public class Facebook {
		public static Facebook instance { get; set; }
		public void getMe(Action<string, FacebookMeResult> completionHandler) { throw new NotImplementedException("Facebook and Google Play"); }
		public void graphRequest(string path, Action<string, object> completionHandler) { throw new NotImplementedException("Facebook and Google Play"); }
		public void graphRequest(string path, HTTPVerb verb, Action<string, object> completionHandler) { throw new NotImplementedException("Facebook and Google Play"); }
		public void graphRequest(string path, HTTPVerb verb, Dictionary<string, object> parameters, Action<string, object> completionHandler) { throw new NotImplementedException("Facebook and Google Play"); }
	}
	public enum HTTPVerb { POST, DELETE }
	public class P31Error {
	}
	public static class Utils {
		public static void logObject(object obj) { throw new NotImplementedException("Facebook and Google Play"); }
	}
}
