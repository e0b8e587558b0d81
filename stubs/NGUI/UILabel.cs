// Stand-in for NGUI's UILabel: nothing is drawn; each new text and size is printed.
using UnityEngine;

public class UILabel : MonoBehaviour {
	string mText = string.Empty;
	public Color color;
	int mFontSize;

	public string text {
		get { return mText; }
		set {
			mText = value;
			Engine.Print(name + " says \"" + value + "\"");
		}
	}

	public int fontSize {
		get { return mFontSize; }
		set {
			if (mFontSize != value) Engine.Print(name + " size " + value);
			mFontSize = value;
		}
	}
}
