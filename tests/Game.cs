using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The player's game scene, run frame by frame, with PlayerPrefs in a file of its own and every
/// printed line kept.
/// </summary>
public class Game : IDisposable {
	public const float Step = 0.02f;
	public static readonly string[] Buttons = { "A", "B", "C" };
	readonly StringWriter printed = new StringWriter();

	public Game() {
		PlayerPrefs.path = Path.GetTempFileName();
		Console.SetOut(printed);
		GameScene.Build();
		Run(Step);
	}

	public string Printed {
		get { return printed.ToString(); }
	}

	public static UILabel Label(string name) {
		return GameObject.Find(name).GetComponent<UILabel>();
	}

	public static bool Lit(string button) {
		return GameObject.Find(button).GetComponent<Animation>().IsPlaying("buttonPop");
	}

	public static KeyCode Key(string button) {
		return GameObject.Find(button).GetComponent<button>().Key;
	}

	public void StartRound() {
		Engine.Press(KeyCode.Space);
		Run(0.6f);
	}

	/// <summary>
	/// Plays on for that long; with answer, presses the key of each button as it lights.
	/// </summary>
	public void Run(float seconds, bool answer = false) {
		Until(() => false, seconds, answer);
	}

	public bool Until(Func<bool> done, float seconds, bool answer = false) {
		for (float t = 0; t < seconds; t += Step) {
			if (done()) return true;
			if (answer) {
				foreach (string b in Buttons.Where(Lit)) Engine.Press(Key(b));
			}
			Engine.Frame(Step);
		}
		return done();
	}

	public void Dispose() {
		// A new launch starts with the beats stopped.
		Beats.instance.StopBeats();
		File.Delete(PlayerPrefs.path);
	}
}
