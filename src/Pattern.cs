/*
 * Builds two three-letter answers from A, B and C, plus a four-bar schedule of which answer
 * applies. The constructor redraws random strings until the two differ and neither repeats a
 * letter back to back. It then picks an ABAB or AABB schedule. Bar cycles through the schedule,
 * and Get returns the answer for the current bar.
 */
using UnityEngine;

class Pattern {
	private int bar;
	
	private string a = string.Empty;
	private string b = string.Empty;
	private int[] pattern = new int[4]; //an array representing which symbol should play in each spot
	
	public Pattern() {
		//first shuffle symbols
		char[] chars = new char[]{'A', 'B', 'C'};
		ShuffleChar(chars);
		
		//make sure we have no patterns such as AAA
		while (true) {
			a = b = string.Empty;
			for (int i = 0; i < 3; i++) {
				// With int bounds, Random.Range excludes the upper value, so 'C'+1 allows C to be
				// drawn.
				a += (char) Random.Range('A', 'C'+1);
				b += (char) Random.Range('A', 'C'+1);
			}
			if (a == b) {
				continue;
			}
			if (HasConsecutiveLetters(a) || HasConsecutiveLetters(b)) {
				continue;
			}
			break;
		}
		

		
		PatternRegular();
		
		Debug.Log ("Patterns are " + a + ", " + b);
	}
	
	public void Bar() {
		bar ++;
		if (bar == 4) {
			bar = 0;
		}
	}
	
	public string Get() {
		// Entries are 0 for string a and 1 for string b. Bar keeps the index within 0..3.
		int i = pattern [bar];
		if (i == 0) {
			return a;
		} else {
			return b;
		}
	}
	
	//fisher-yates shuffle implementation
	public static void ShuffleChar(char[] list) {
		int n = list.Length;
		while (n > 1) 
		{
			n--;
			int k = Random.Range(0, n + 1);
			char value = list[k];
			list[k] = list[n];
			list[n] = value;
		}
	}
	
	private static bool AllLettersSame(string s) {
		return s[0] == s[1] && s[0] == s[2];
	}
	
	private static bool HasConsecutiveLetters(string s) {
		for (int i = 0; i < s.Length - 1; i ++) {
			if (s[i] == s[i+1]) {
				return true;
			}
		}
		return false;
	}
	
	private void PatternABAB() {
		pattern [0] = pattern [2] = 0;
		pattern [1] = pattern [3] = 1;
	}
	
	private void PatternAABB() {
		pattern [0] = pattern [1] = 0;
		pattern [2] = pattern [3] = 1;
	}
	
	private void PatternRegular() {
		if (Random.Range (0, 2) == 0) {
			PatternABAB();
		} else {
			PatternAABB();
		}
	}
	
	
	private void PatternIrregular() {
		for (int i = 0; i < pattern.Length; i++) {
			pattern[i] = Random.Range(0, 2);
		}
		
		if (pattern [0] == pattern [2] && pattern [1] == pattern [3]) {
			
		} else if (pattern [0] == pattern [1] && pattern [2] == pattern [3]) {
			
		}
	}
	
	
	
	private static string SetCharAt(string s, int index, char c) {
		char[] temp = s.ToCharArray ();
		temp [index] = c;
		return new string (temp);
	}
	
	
}
