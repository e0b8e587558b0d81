/*
 * Runs the call-and-response round that Beats drives: PreBeat arrives part way through each beat,
 * and Beat and Bar arrive on markers. While barCounter is 0..3, PreBeat highlights the button for
 * each pattern letter on beats 1–3, and Beat plays the matching voice. On beat 4, the letters
 * entered through AddLetter are compared with the pattern, and a match shows Good and upgrades the
 * boss. When barCounter reaches barPeriod, NextPeriod hides the letters and shows a drum-tap
 * prompt. Reset must run first because it creates the Pattern.
 */
using UnityEngine;
using System.Collections.Generic;

public class PatternChecker : MonoBehaviour {
	
	public static PatternChecker instance;
	
	Pattern pattern;
	string letters = string.Empty;
	int lastBeat = 1;
	/// <summary>
	/// Bar moves this through 0..3, and reaching barPeriod sends it back to -1 for a lead-in bar.
	/// </summary>
	int barCounter = -1; //we use -1 to set-up
	private static int barPeriod = 4;
	private static int winsRequiredToRaise = 1;
	

	int taps;
	int targetTaps;
	
	public GameObject TapButton;
	public GameObject TapMessage;
	
	public GameObject A;
	public GameObject B;
	public GameObject C;
	
	public GameObject As;
	public GameObject Bs;
	public GameObject Cs;
	
	public GameObject Linda;


	
	bool started;
	int difficulty;
	int wins;
	private FMOD.Studio.EventInstance soundA;
	private FMOD.Studio.EventInstance soundB;
	private FMOD.Studio.EventInstance soundC;

	void Start()
	{
		soundA = FMODUnity.RuntimeManager.CreateInstance ("event:/VO/vo_goat");
		soundB = FMODUnity.RuntimeManager.CreateInstance ("event:/VO/vo_cat");
		soundC = FMODUnity.RuntimeManager.CreateInstance ("event:/VO/vo_candle");
		instance = this;
		Reset ();
	}

	void OnDestroy() {
		soundA.release ();
		soundB.release ();
		soundC.release ();
	}

	public void AddLetter(char letter) {
		letters += letter;
	}

	//given a beat, show and prep for the next one
	public void PreBeat(int beat) {
		lastBeat = beat;
		Debug.Log ("beat " + beat + " pattern " + pattern.Get ());
		if ((started && barCounter >= 0) || (beat == 1 && barCounter == -1)) {
			if (lastBeat == 2) {
				UIGameplay.HideGoodBad ();
			}
			PlaceLetters ();

			// Beat 1 with barCounter 3 is the downbeat just before Bar pushes the counter to 4 and
			// NextPeriod runs, so no button is highlighted.
			if (beat <= 3 && !(beat == 1 && barCounter == 3)) {
				// Beats 1–3 index the three-letter answer; for example, pattern "ABC" on beat 2
				// highlights B.
				switch (pattern.Get ()[beat-1]) {
				case 'A':
					HighlightButton (A);
						break;
				case 'B':
					HighlightButton (B);
						break;
				case 'C':
					HighlightButton (C);
						break;
				}
			}

			//evaluate on the last beat so they have a chance to type out their answer
			if (lastBeat == 4 && barCounter >= 0 && barCounter < barPeriod) {
				if (letters == pattern.Get ()) {
					UIGameplay.ShowGood ();
					wins ++;
					if (wins >= winsRequiredToRaise) {
						BossManager.instance.UpgradeBoss();
						wins = 0;
					}
				}
				
				letters = string.Empty;
				pattern.Bar ();
				PlaceLetters ();
				
			}
		}
	}


	public void Beat() {
		if (GameManager.IsGameplay ()) {
			//audio
			// barCounter is -1 in the lead-in and tapping bars, where no button is highlighted.
			if (lastBeat <= 3 && barCounter >= 0) {
				// lastBeat holds the beat announced by PreBeat, so the voice matches the button
				// highlighted for that beat.
				switch (pattern.Get ()[lastBeat-1]) {
				case 'A':
					this.soundA.start ();
					break;
				case 'B':
					this.soundB.start ();
					break;
				case 'C':
					this.soundC.start ();
					break;
				}
			}
		}
	}

	private void HighlightButton(GameObject button) {
		button.GetComponent<Animation> ().Play ();
	}

	private void UnhighlightButton(GameObject button) {
		button.transform.localScale = new Vector3 (0.65f, 0.65f, 0.65f);
		button.GetComponent<Animation> ().Stop ();
	}

	
	public void ResetAllBtns() {
		A.GetComponent<button> ().ResetMyAnim ();
		B.GetComponent<button> ().ResetMyAnim ();
		C.GetComponent<button> ().ResetMyAnim ();
		List<GameObject> letters;
		List<GameObject> sprites;
		letters = new List<GameObject>();
		letters.Add(A);
		letters.Add(B);
		letters.Add(C);
		sprites = new List<GameObject>();
		sprites.Add(As);
		sprites.Add(Bs);
		sprites.Add(Cs);
		for (int i = 0; i < letters.Count; i++)
		{
			letters[i].GetComponent<SpriteRenderer>().enabled = true;
			sprites[i].GetComponent<SpriteRenderer>().enabled = true;
		}
	}
	
	
	
	public void Reset() {
		ResetAllBtns ();
		barCounter = -1;
		letters = string.Empty;
		lastBeat = 1;
		difficulty = 0;
		wins = 0;
		TapMessage.GetComponent<UILabel> ().enabled = false;
		pattern = new Pattern ();
	}

	/// <summary>
	/// Called at each bar start. A value of -1 becomes 0, which starts play and raises difficulty,
	/// while 3 becomes 4, which runs NextPeriod and resets the counter to -1.
	/// </summary>
	public void Bar() {
		barCounter ++;
		if (barCounter == barPeriod) {
			NextPeriod();
		}
		if (barCounter < 0) {
			return;
		}
		if (barCounter == 0) {
			started = true;
			difficulty ++;
		}
	}

	private void NextPeriod () {
		UIGameplay.HideGoodBad ();
		barCounter = -1;
		List<GameObject> letters;
		List<GameObject> sprites;
		letters = new List<GameObject>();
		letters.Add(A);
		letters.Add(B);
		letters.Add(C);
		sprites = new List<GameObject>();
		sprites.Add(As);
		sprites.Add(Bs);
		sprites.Add(Cs);
		for (int i = 0; i < letters.Count; i++)
		{
			letters[i].GetComponent<SpriteRenderer>().enabled = false;
			letters[i].GetComponent<button>().enabled = false;
			sprites[i].GetComponent<SpriteRenderer>().enabled = false;
			sprites[i].GetComponent<Animation>().Stop();
		}
		SetDrum (true);
		// Random.Range(1, 4) gives 1–3, and difficulty adds one tap per three levels; for example,
		// at difficulty 4 a roll of 2 asks for 3 taps.
		int taps = UnityEngine.Random.Range (1, 4) + difficulty / 3;
		DrumManager.SetTargetTap (taps);
		TapMessage.GetComponent<UILabel> ().enabled = true;
		TapMessage.GetComponent<UILabel> ().text = "Tap " + taps + " times!";
		BossManager.instance.UpgradeBoss ();
	}


	public void EndMinigame() {
		TapMessage.GetComponent<UILabel> ().enabled = false;
		List<GameObject> sprites = new List<GameObject>();
		sprites.Add(As);
		sprites.Add(Bs);
		sprites.Add(Cs);
		for (int i = 0; i < sprites.Count; i++) {
			// Playing, sampling at time 0 and then stopping snaps each sprite back to the first
			// frame of its throw animation.
			sprites[i].GetComponent<Animation>()["throw"].normalizedTime = 0f;
			sprites[i].GetComponent<Animation>().Play();
			sprites[i].GetComponent<Animation>().Sample();
			sprites[i].GetComponent<Animation>().Stop();
		}
	}

	/// <summary>
	/// Re-enables the letter renderers and button components that NextPeriod disabled.
	/// </summary>
	private void PlaceLetters() {
		List<GameObject> letters;
		List<GameObject> sprites;
		letters = new List<GameObject>();
		letters.Add(A);
		letters.Add(B);
		letters.Add(C);
		sprites = new List<GameObject>();
		sprites.Add(As);
		sprites.Add(Bs);
		sprites.Add(Cs);
		for (int i = 0; i < letters.Count; i++)
		{
			letters[i].GetComponent<SpriteRenderer>().enabled = true;
			letters[i].GetComponent<button>().enabled = true;
			sprites[i].GetComponent<SpriteRenderer>().enabled = true;
		}
	}

	public void Tap() {
		// Returns without counting while targetTaps is 0.
		if (targetTaps == 0) {
			return;
		} 
		taps ++;


	}

	private void SetDrum(bool enabled) {
		DrumManager.ShowDrum (enabled);
	}
}
