/*
 * Drives the player's game scene through the Game harness and checks it by the printed log, the
 * labels, the animations and the PlayerPrefs file. Each test opens a fresh Game in a using block,
 * which builds the scene, gives PlayerPrefs its own temp file and stops the beats on dispose. The
 * tests share static singletons such as Beats.instance, and the assembly turns off parallel runs,
 * so they run one at a time. Most checks take a mark at the log's current length and read only
 * what was printed after it. Running with answer set presses the key of each lit button, which
 * keeps a round alive until later events happen.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests {
	/// <summary>
	/// Gives the log printed since a mark taken as an earlier length of it; a mark of 120 drops the
	/// first 120 characters.
	/// </summary>
	static string After(string printed, int from) {
		return printed.Substring(from);
	}

	/// <summary>
	/// Collects every "current pitch is N" value in printed order. It parses them with the
	/// invariant culture, so the dot is read as the decimal point in any locale.
	/// </summary>
	static float[] Pitches(string printed) {
		return Regex.Matches(printed, @"current pitch is ([\d.]+)").Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
	}

	/// <summary>
	/// SingleOrDefault gives null when no boss is active and throws if two are, so each call also
	/// checks that at most one boss is shown.
	/// </summary>
	static GameObject ShownBoss() {
		return BossManager.instance.bossGo.SingleOrDefault(b => b.activeInHierarchy);
	}

	[Fact]
	public void StartButtonStartsARound() {
		using (Game game = new Game()) {
			Engine.Click(GameObject.Find("StartButton"));
			game.Run(0.3f);
			Assert.True(GameObject.Find("ButtonManager").GetComponent<Animation>().IsPlaying("ShowGameBtns"));
			Assert.Contains("sound event:/SFX/sfx_start", game.Printed);
			Assert.False(GameManager.IsGameplay());
			int mark = game.Printed.Length;
			game.Run(0.3f);
			Assert.True(GameManager.IsGameplay());
			Assert.Equal("", Game.Label("ScoreLabel").text);
			Assert.Equal("", Game.Label("HighScoreLabel").text);
			Assert.NotNull(ShownBoss());
			string since = After(game.Printed, mark);
			Assert.Contains("Patterns are ", since);
			// The pitch line comes first, then the two music events in that order, each on a
			// printed line of its own.
			Assert.Matches(@"current pitch is 0\.7\s+\S+\s+sound event:/Music change 1\s+\S+\s+sound event:/Music\n", since);
		}
	}

	[Fact]
	public void MarkersDriveTheBeatClock() {
		using (Game game = new Game()) {
			game.StartRound();
			int mark = game.Printed.Length;
			game.Run(6f, true);
			string since = After(game.Printed, mark);
			int[] beats = Regex.Matches(since, @"beat (\d) pattern").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
			// After StartRound the first beat printed is 2, and the count then runs 1 to 4 over
			// and over.
			Assert.Equal(new[] { 2, 3, 4, 1, 2, 3, 4, 1 }, beats.Take(8));
			float[] pitches = Pitches(since);
			Assert.True(pitches.Length >= 8);
			// Each marker raises the pitch by 0.15 / 16 = 0.009375, compared to 4 decimal places.
			for (int i = 1; i < pitches.Length; i++) Assert.Equal(0.15f / 16, pitches[i] - pitches[i - 1], 4);
			// Every fourth marker is a bar, from the fourth one on.
			string[] markers = Regex.Matches(since, @"new bar|current pitch").Select(m => m.Value).ToArray();
			Assert.Equal(new[] { "current pitch", "current pitch", "current pitch", "new bar" }, markers.Take(4));
			Assert.Equal("new bar", markers[8]);
			// Each pre-beat of the bar lights the next letter, whose voice sounds on the beat.
			Dictionary<char, string> voices = new Dictionary<char, string> { { 'A', "vo_goat" }, { 'B', "vo_cat" }, { 'C', "vo_candle" } };
			// Matches beats 1 to 3 with the current pattern, the button that plays buttonPop on
			// the next line, and then the first voice event after it, matched lazily.
			MatchCollection lit = Regex.Matches(since, @"beat ([123]) pattern (\w+)\n\s+\S+\s+(\w) plays buttonPop[\s\S]*?sound event:/VO/(\w+)");
			Assert.True(lit.Count >= 3);
			foreach (Match m in lit) {
				// The beat number picks a letter from the pattern: "beat 2 pattern BCA" gives
				// index 1, which is 'C'.
				char letter = m.Groups[2].Value[int.Parse(m.Groups[1].Value) - 1];
				Assert.Equal(letter.ToString(), m.Groups[3].Value);
				Assert.Equal(voices[letter], m.Groups[4].Value);
			}
		}
	}

	[Fact]
	public void SpeedUpSlowsToAQuarterFrom180Bpm() {
		using (Game game = new Game()) {
			int mark = game.Printed.Length;
			// Calls SpeedUp 100 times with no round running. Below pitch 1.5 the step is 0.009375,
			// and from 1.5 on it is 0.15 / 64 = 0.00234375.
			for (int i = 0; i < 100; i++) Beats.instance.SpeedUp();
			float[] pitches = Pitches(After(game.Printed, mark));
			for (int i = 1; i < pitches.Length; i++) {
				float step = pitches[i - 1] < 1.5f ? 0.15f / 16 : 0.15f / 64;
				Assert.Equal(step, pitches[i] - pitches[i - 1], 4);
			}
			Assert.True(pitches.Last() > 1.5f);
		}
	}

	[Fact]
	public void ALitButtonAnsweredScoresAndAnUnlitOneEndsTheRound() {
		using (Game game = new Game()) {
			game.StartRound();
			string letter = null;
			// The predicate stores the first lit letter in letter as a side effect, so the click
			// below knows which button to use.
			Assert.True(game.Until(() => (letter = Game.Buttons.FirstOrDefault(Game.Lit)) != null, 4f));
			int mark = game.Printed.Length;
			// This clicks the button object instead of pressing its key. The object named by the
			// letter plus s, such as As for A, then plays throw.
			Engine.Click(GameObject.Find(letter));
			game.Run(0.4f);
			string since = After(game.Printed, mark);
			Assert.Contains(letter + "s plays throw", since);
			Assert.Contains("DropParticle emits 30 particles", since);
			Assert.Contains("CameraManager plays shake", since);
			Assert.Contains("sound event:/SFX/sfx_tossimpact", since);
			Assert.Equal("Great!", Game.Label("FeedbackMessage").text);
			Assert.Equal("1", Game.Label("ScoreLabel").text);

			// Pressing the key of any button that is not lit ends the round with "Wrong One!".
			string unlit = Game.Buttons.First(b => !Game.Lit(b));
			Engine.Press(Game.Key(unlit));
			game.Run(Game.Step);
			Assert.Equal("Wrong One!", Game.Label("FeedbackMessage").text);
			Assert.False(GameManager.IsGameplay());
		}
	}

	[Fact]
	public void AButtonLitByPlayThisButtonIsAnswered() {
		using (Game game = new Game()) {
			game.StartRound();
			// PlayThisButton lights A directly, apart from the pattern, and answering it still
			// scores without ending the round.
			GameObject.Find("A").GetComponent<button>().PlayThisButton();
			Assert.True(Game.Lit("A"));
			Engine.Press(Game.Key("A"));
			game.Run(0.4f);
			Assert.Equal("Great!", Game.Label("FeedbackMessage").text);
			Assert.True(GameManager.IsGameplay());
		}
	}

	[Fact]
	public void ALitButtonLeftAloneIsMissed() {
		using (Game game = new Game()) {
			game.StartRound();
			Assert.True(game.Until(() => Game.Buttons.Any(Game.Lit), 4f));
			// A button that stays lit with no answer still leaves the round running 0.9 s later,
			// and between 0.9 and 1.1 s it is marked missed.
			game.Run(0.9f);
			Assert.True(GameManager.IsGameplay());
			game.Run(0.2f);
			Assert.Equal("Missed!", Game.Label("FeedbackMessage").text);
			Assert.False(GameManager.IsGameplay());
		}
	}

	[Fact]
	public void AMatchedBarScoresAndUpgradesTheBoss() {
		using (Game game = new Game()) {
			game.StartRound();
			GameObject boss = ShownBoss();
			// Answering every lit button, the first boss upgrade to stage2 has to come within 5 s.
			Assert.True(game.Until(() => boss.GetComponent<Animation>().IsPlaying("stage2"), 5f, true));
			// Three throws and the bar.
			Assert.Equal("4", Game.Label("ScoreLabel").text);
			Assert.Equal("Great!", Game.Label("FeedbackMessage").text);
			int mark = game.Printed.Length;
			// Stage4 has to follow within another 6 s, passing through stage3.
			Assert.True(game.Until(() => boss.GetComponent<Animation>().IsPlaying("stage4"), 6f, true));
			string since = After(game.Printed, mark);
			Assert.Contains(boss.name + " plays stage3", since);
			Assert.True(ParticleManager.instance.bossParticle.activeInHierarchy);
			Assert.Contains("sound event:/SFX/sfx_roar", since);
			// The roar sound uses the boss name in lower case, so Boss1 gives sfx_boss1_roar.
			Assert.Contains("sound event:/SFX/sfx_" + boss.name.ToLower() + "_roar", since);
		}
	}

	/// <summary>
	/// Each case taps one fewer, exactly as many or one more than asked. A null failure means the
	/// round goes on.
	/// </summary>
	[Theory]
	[InlineData(-1, "Not Enough!")]
	[InlineData(0, null)]
	[InlineData(1, "Too Much!")]
	public void TheDrumPeriodTakesExactlyTheTapsAsked(int extra, string failure) {
		using (Game game = new Game()) {
			game.StartRound();
			UILabel message = Game.Label("TapMessage");
			// Answering keeps the round going for up to 16 s, until the drum's tap message is
			// shown.
			Assert.True(game.Until(() => message.enabled, 16f, true));
			int mark = game.Printed.Length;
			float opened = Time.time;
			int asked = int.Parse(Regex.Match(message.text, @"^Tap (\d+) times!$").Groups[1].Value);
			Assert.False(GameObject.Find("A").GetComponent<SpriteRenderer>().enabled);
			Assert.False(GameObject.Find("As").GetComponent<SpriteRenderer>().enabled);
			Assert.True(GameObject.Find("DrumManager").GetComponent<Animation>().IsPlaying("drumIn"));
			// In the log, the last "Tap " is followed by a boss stage animation.
			Assert.Matches(@"Boss\d plays stage\d", game.Printed.Substring(game.Printed.LastIndexOf("Tap ")));
			int score = int.Parse(Game.Label("ScoreLabel").text);
			// One DownArrow press each frame. The score rises by one only for the first asked
			// taps, and the extra tap's score is not checked.
			for (int i = 0; i < asked + extra; i++) {
				Engine.Press(KeyCode.DownArrow);
				game.Run(Game.Step);
				if (i < asked) Assert.Equal((score + i + 1).ToString(), Game.Label("ScoreLabel").text);
			}
			// Every press, the extra one too, plays one drum sound.
			Assert.Equal(asked + extra, Regex.Matches(After(game.Printed, mark), @"sound event:/SFX/sfx_drum").Count);
			Assert.True(game.Until(() => !message.enabled, 3f));
			// The window is 0.1 s a tap asked plus 1.8 s, and the beats wait for it.
			Assert.Equal(asked * 0.1f + 1.8f, Time.time - opened, 1);
			// No pitch printed while the drum was open differs from 0.7.
			Assert.All(Pitches(After(game.Printed, mark)), p => Assert.Equal(0.7f, p));
			Assert.True(GameObject.Find("A").GetComponent<SpriteRenderer>().enabled);
			// A negative speed on drumIn plays the drum's entrance backwards as it closes.
			Assert.True(GameObject.Find("DrumManager").GetComponent<Animation>()["drumIn"].speed < 0);
			if (failure == null) {
				Assert.True(GameManager.IsGameplay());
				// After exactly the asked taps, the beats start again: a pitch line appears within
				// 1 s.
				Assert.True(game.Until(() => Pitches(After(game.Printed, mark)).Length > 0, 1f));
			} else {
				Assert.Equal(failure, Game.Label("FeedbackMessage").text);
				Assert.False(GameManager.IsGameplay());
				// The ended round's beats stay stopped once the drum closes.
				mark = game.Printed.Length;
				game.Run(2f);
				Assert.DoesNotContain(" pattern ", After(game.Printed, mark));
			}
		}
	}

	[Fact]
	public void TheRoundEndKeepsTheBestScore() {
		using (Game game = new Game()) {
			game.StartRound();
			Assert.True(game.Until(() => Game.Label("ScoreLabel").text == "2", 5f, true));
			int mark = game.Printed.Length;
			Engine.Press(Game.Key(Game.Buttons.First(b => !Game.Lit(b))));
			game.Run(Game.Step);
			string since = After(game.Printed, mark);
			// Ending the round prints exactly one pitch, which is 0.7.
			Assert.Equal(0.7f, Pitches(since).Single());
			Assert.True(GameObject.Find("CameraManager").GetComponent<Animation>().IsPlaying("shake"));
			Assert.Contains("Highscore=2", File.ReadAllText(PlayerPrefs.path));
			UILabel score = Game.Label("ScoreLabel");
			Assert.Equal(44, score.fontSize);
			Assert.Equal(WrapMode.Loop, score.GetComponent<Animation>().wrapMode);
			// One second after the round ends, the best label still shows the old best of 0. The
			// next round's start and a key press bring it to 2.
			game.Run(1f);
			Assert.True(score.GetComponent<Animation>().IsPlaying("scorePop"));
			Assert.Equal("top : 0", Game.Label("HighScoreLabel").text);
			Assert.Contains("ButtonManager plays ReplayBtn", since);
			Assert.Null(ShownBoss());

			mark = game.Printed.Length;
			// Between rounds the arrow keys print nothing containing "says".
			Engine.Press(KeyCode.LeftArrow);
			Engine.Press(KeyCode.UpArrow);
			Engine.Press(KeyCode.RightArrow);
			game.Run(Game.Step);
			Assert.DoesNotContain("says", After(game.Printed, mark));

			game.StartRound();
			game.Run(0.3f);
			since = After(game.Printed, mark);
			Assert.Contains("Logo plays logo", since);
			Assert.Contains("sound event:/SFX/sfx_logo", since);
			Engine.Press(KeyCode.LeftArrow);
			game.Run(Game.Step);
			Assert.Equal("0", score.text);
			Assert.Equal("top : 2", Game.Label("HighScoreLabel").text);
		}
	}

	[Fact]
	public void EachRoundShowsAnotherBossAndStage4ShowsTheNext() {
		using (Game game = new Game()) {
			GameObject last = null;
			// Twelve rounds, each ended by pressing the three arrow keys; every round's boss
			// differs from the round before.
			for (int round = 0; round < 12; round++) {
				game.StartRound();
				GameObject boss = ShownBoss();
				Assert.NotNull(boss);
				Assert.NotSame(last, boss);
				last = boss;
				Engine.Press(KeyCode.LeftArrow);
				Engine.Press(KeyCode.UpArrow);
				Engine.Press(KeyCode.RightArrow);
				game.Run(Game.Step);
			}
			game.StartRound();
			last = ShownBoss();
			// Three upgrades in a row bring in a different boss within 2.1 s, which starts again
			// at stage1.
			for (int i = 0; i < 3; i++) BossManager.instance.UpgradeBoss();
			game.Run(2.1f);
			Assert.NotSame(last, ShownBoss());
			Assert.True(ShownBoss().GetComponent<Animation>().IsPlaying("stage1"));

			GameScene.Build();
			game.Run(Game.Step);
			// Dropping two bosses from the rebuilt list makes the round start log the at-least-2
			// error and show no boss.
			BossManager.instance.bossGo.RemoveRange(1, 2);
			game.StartRound();
			Assert.Contains("error: You need to have at least 2 bosses", game.Printed);
			Assert.Null(ShownBoss());
		}
	}

	[Fact]
	public void TheBossEruptsOnceAndLindaClimbs() {
		using (Game game = new Game()) {
			Transform linda = GameObject.Find("Linda").transform;
			// Linda starts below y -2.9. The eruption particle turns on between 1.2 and 1.4 s, its
			// sound plays once in 14.4 s, and Linda ends between y 0 and 0.01.
			Assert.True(linda.position.y < -2.9f);
			game.Run(1.2f);
			Assert.False(ParticleManager.instance.bossParticle.activeInHierarchy);
			game.Run(0.2f);
			Assert.True(ParticleManager.instance.bossParticle.activeInHierarchy);
			game.Run(13f);
			Assert.Single(Regex.Matches(game.Printed, "sound event:/SFX/sfx_erupt"));
			Assert.InRange(linda.position.y, 0f, 0.01f);

			int mark = game.Printed.Length;
			game.StartRound();
			string since = After(game.Printed, mark);
			Assert.Contains("DropParticle emits 30 particles", since);
			Assert.Contains("CameraManager plays shake", since);
			Assert.False(ParticleManager.instance.bossParticle.activeInHierarchy);
		}
	}

	[Fact]
	public void PatternsNeverRepeatALetterSideBySideAndDiffer() {
		using (Game game = new Game()) {
			// The 200 Resets, plus those printed while the scene starts, have to print more than
			// 200 pairs.
			for (int i = 0; i < 200; i++) PatternChecker.instance.Reset();
			MatchCollection patterns = Regex.Matches(game.Printed, @"Patterns are ([ABC]{3}), ([ABC]{3})\n");
			Assert.True(patterns.Count > 200);
			foreach (Match m in patterns) {
				Assert.NotEqual(m.Groups[1].Value, m.Groups[2].Value);
				// Joining the two patterns with a space lets the regex catch a letter that repeats
				// inside one pattern, without linking the end of the first to the start of the
				// second.
				Assert.DoesNotMatch(@"(.)\1", m.Groups[1].Value + " " + m.Groups[2].Value);
			}
		}
	}
}
