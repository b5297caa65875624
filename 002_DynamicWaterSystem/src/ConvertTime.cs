using UnityEngine;
using System;
using System.Collections.Generic;

public static class ConvertTime {
	public static void CalculateisNextDay() { throw new NotImplementedException("game data"); }
	public static long convert_seconds(DateTime date) { throw new NotImplementedException("game data"); }
}
