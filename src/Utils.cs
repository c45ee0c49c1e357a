using UnityEngine;

public static class Utils {

	public static void DebugLog(string s) {
		Debug.Log(s);
	}

	// The zeros that pad value to the given digits: (42, 5) gives "000".
	public static string fillZerosLabel(int value, int digits) {
		int zeros = digits - value.ToString().Length;
		if(zeros <= 0) {
			return string.Empty;
		}
		return new string('0', zeros);
	}
}
