using UnityEngine;

public class DrumManager : MonoBehaviour {
	private static Animation anim;
	private static int targetTap = 0;
	private static int tap = 0;

	/// <summary>
	/// MaxValue means no window is open, so the timeout in Update never fires.
	/// </summary>
	private static float targetEndTime = float.MaxValue;

	void Awake(){
		anim = GetComponent<Animation> ();
	}

	public static void SetTargetTap(int i){
		targetTap = i;
		tap = 0;
		// The window grows 0.1 s per required tap plus 1.8 s, so eight taps give 2.6 s from now.
		targetEndTime = targetTap * 0.1f + Time.time + 1.8f;
	}

	public static void ShowDrum(bool shown){
		//if the drum should show
		if (shown) {
			//play the animation forwards
			anim["drumIn"].normalizedTime = 0;
			anim["drumIn"].speed = 1;
			anim.Play ("drumIn");

			//stop the beats
			Beats.instance.StopBeats ();
		} else { //otherwise
			//play the animation backwards
			anim["drumIn"].normalizedTime = 1;
			// Playing from the end at speed -3 runs the intro backwards three times faster.
			anim["drumIn"].speed = -3;
			anim.Play ("drumIn");

			//resume the beats, unless the round ended while the drum was shown
			if (GameManager.IsGameplay ()) {
				Beats.instance.StartBeats ();
			}

			//reset the buttons
			PatternChecker.instance.ResetAllBtns ();
		}
	}

	public static void ResetTap(){
		// This runs when the window closes. Zeroing both counters makes later taps ignored until a
		// new target is set.
		if (tap < targetTap) {
			UIGameplay.ShowBad ("Not Enough!");
		}
		tap = 0;
		targetTap = 0;
	}

	private void DoTap(){
		//if there is a target
		if (targetTap > 0) {
			//play the animation
			anim.Play ("drumTap");

			//play the sound
			GetComponent<FMODUnity.StudioEventEmitter>().Play();

			//do particles
			ParticleManager.DoSacrificeParticles();

			//do the camera shake
			CameraManager.ShakeCamera();

			//increment the tap
			tap++;

			//if the player tapped too many times
			if (tap > targetTap) {
				UIGameplay.ShowBad ("Too Much!");
			} else { //otherwise
				UIGameplay.ShowGood ();
			}
		}
	}

	void Update(){
		//if the player presses a key
		if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.UpArrow)) {
			Click ();
		}

		// Hide the drum and resume the beats, tell the checker, then judge the tap count.
		if (Time.time > targetEndTime) {
			//close drumtap
			ShowDrum(false);
			PatternChecker.instance.EndMinigame ();
			ResetTap ();
			// Resetting the timer keeps this close from running again.
			targetEndTime = float.MaxValue;
		}
	}

	void OnMouseDown(){
		Click ();
	}

	void Click(){
		// The checker sees every tap, even when no drum target is set.
		PatternChecker.instance.Tap ();
		DoTap ();
	}
}
