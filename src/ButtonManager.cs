/*
 * Keeps its object's Animation in a static field so the static methods can play the game-button or
 * replay-button animation from anywhere.
 */
using UnityEngine;

public class ButtonManager : MonoBehaviour {
	private static Animation myAnim;

	void Awake() {
		myAnim = GetComponent<Animation> ();
		if (myAnim == null) {
			Debug.LogError ("No animation attached to button manager");
		}
	}

	public static void ShowGameButtons() {
		myAnim.Play ("ShowGameBtns");
	}

	public static void ShowReplayButtons() {
		myAnim.Play ("ReplayBtn");
	}

	public void StartGame() {
		GameManager.StartGame ();
	}

}
