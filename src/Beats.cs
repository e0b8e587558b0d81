/*
 * Turns FMOD music timeline markers into a four-beat clock. The marker callback runs on FMOD's
 * thread and only counts markers. Update replays each counted marker on the main thread: it
 * advances the beat, raises pitch and tempo, and notifies PatternChecker, with Bar called first on
 * a new bar. Update also sends a PreBeat notice part way through each beat. StartBeats and
 * StopBeats decide whether markers advance anything. Tempo values are static, so every instance
 * shares them.
 */
using UnityEngine;
using FMODUnity;

public class Beats : MonoBehaviour {
	public static Beats instance;
	float barStartTime; //our reference point
	float lastBeatTime;
	int currentBeat;
	bool pred;

	/// <summary>
	/// These initializers are replaced from Constants by ResetBeats, which Start calls.
	/// </summary>
	private static float BPM = 120;
	private static float SpeedupAmount = 0.1f;
	private static float Pitch = 0.9f;
	private static float PreBeatRatio = 0.7f;
	private FMOD.Studio.EventInstance fmod;
	private FMOD.Studio.EVENT_CALLBACK cb;
	private static bool started;
	private int markers;

	public void ResetBeats() {
		BPM = Constants.INIT_BPM;
		Pitch = Constants.INIT_PITCH;
		PreBeatRatio = Constants.PREBEAT_RATIO;
		SpeedupAmount = Constants.SPEED_UP_AMOUNT;
		currentBeat = 0;
		SetPitch (Pitch);
		barStartTime = Time.time;
		lastBeatTime = barStartTime;
		pred = false;
		fmod.setParameterValue ("change", 1.00f);
		fmod.start ();
	}

	void Start() {
		instance = this;
		fmod = RuntimeManager.CreateInstance ("event:/Music");
		cb = new FMOD.Studio.EVENT_CALLBACK (MarkerCallback);
		fmod.setCallback (cb, FMOD.Studio.EVENT_CALLBACK_TYPE.TIMELINE_MARKER | FMOD.Studio.EVENT_CALLBACK_TYPE.PLUGIN_DESTROYED);
		ResetBeats ();
	}

	void OnDestroy() {
		fmod.stop (FMOD.Studio.STOP_MODE.IMMEDIATE);
		fmod.release ();
	}

	public void End() {
		Pitch = Constants.INIT_PITCH;
		SetPitch (Pitch);
		fmod.setParameterValue ("change", 0.5f);
		StopBeats ();
	}
	
	// FMOD calls back on its own update thread, so a marker is only counted there; Update handles it
	// on the main thread.
	FMOD.RESULT MarkerCallback(FMOD.Studio.EVENT_CALLBACK_TYPE type, System.IntPtr eventInstance, System.IntPtr parameters) {
		if (type == FMOD.Studio.EVENT_CALLBACK_TYPE.TIMELINE_MARKER) {
			System.Threading.Interlocked.Increment (ref markers);
		}
		return FMOD.RESULT.OK;
	}

	public FMOD.RESULT StudioEventCallback(FMOD.Studio.EVENT_CALLBACK_TYPE type, System.IntPtr eventInstance, System.IntPtr parameters)
	{
		if (type == FMOD.Studio.EVENT_CALLBACK_TYPE.TIMELINE_MARKER && started)
		{
			lastBeatTime = Time.time;
			
			// The preceding markers have moved currentBeat through 1 to 4, so a value of 4 here
			// means this marker opens a new bar.
			if (currentBeat == 4)
			{
				Debug.Log("new bar!!!!");
				barStartTime = Time.time;
				if (GameObject.Find("PatternChecker") != null) 
				{
					GameObject.Find("PatternChecker").GetComponent<PatternChecker>().Bar();
				}
			}
			
			currentBeat = Beats.NextBeat(currentBeat);
			pred = false;
			SpeedUp ();
			PatternChecker.instance.Beat ();
		}
		
		return FMOD.RESULT.OK;
	}
	
	void SetPitch(float pitch) {
		fmod.setPitch (pitch);
		Debug.Log ("current pitch is " + pitch);
	}
	
	public void StartBeats() {
		started = true;
		currentBeat = 1;
	}
	
	public void StopBeats() {
		started = false;
	}
	
	/// <summary>
	/// Pitch rises by SpeedupAmount/16 on every beat until BPM reaches 180, then by a quarter of
	/// that, and BPM is derived as 120 × pitch. For example, with SpeedupAmount 0.1 and pitch 0.9,
	/// pitch becomes 0.90625 and BPM becomes 108.75.
	/// </summary>
	public void SpeedUp() {
		if (BPM < 180) {
			Pitch += SpeedupAmount / 16f;
			BPM = 120 * Pitch;
			SetPitch (Pitch);
		} else {
			Pitch += SpeedupAmount / 16f / 4;
			BPM = 120 * Pitch;
			SetPitch(Pitch);
		}
	}

	void Update() {
		// Exchange reads the pending count and zeroes it atomically, so markers the FMOD thread
		// counts during this loop are kept for the next frame.
		for (int n = System.Threading.Interlocked.Exchange (ref markers, 0); n > 0; n--) {
			StudioEventCallback (FMOD.Studio.EVENT_CALLBACK_TYPE.TIMELINE_MARKER, System.IntPtr.Zero, System.IntPtr.Zero);
		}
		if (started) {
			if (!pred) {
				// At 120 BPM a beat lasts 0.5 s, so with a ratio of 0.7 the pre-beat fires 0.35 s
				// after the last marker. It fires once per beat because only the next marker
				// clears pred.
				if (Time.time - lastBeatTime > Beats.secondsPerBeat (BPM) * PreBeatRatio) {
					PatternChecker.instance.PreBeat(Beats.NextBeat(currentBeat));
					pred = true;
				}
			}
		}
	}

	//Bars are made up of 4 beats
	private static float secondsPerBar(float bpm) {
		return secondsPerBeat (bpm) * 4;
	}

	//each beat lasts this many seconds at the given bpm
	private static float secondsPerBeat(float bpm) {
		return 60 / bpm;
	}

	private static int NextBeat(int beat) {
		beat++;
		if (beat > 4) {
			beat = 1;
		}
		return beat;
	}

}
