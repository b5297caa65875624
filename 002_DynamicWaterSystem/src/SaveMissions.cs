using UnityEngine;
using System;
using System.Collections.Generic;

public static class SaveMissions {
	public static void checkpath() { throw new NotImplementedException("game data"); }
	public static void copyResourcesToDocuments() { throw new NotImplementedException("game data"); }
}
