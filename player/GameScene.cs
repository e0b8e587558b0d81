// The host's part: builds in code the game scene that Unity would load, every object by the name
// the scripts use. Clip lengths and sound paths are placeholders.
using FMODUnity;
using UnityEngine;

public static class GameScene {
	public static void Build() {
		// Drops any earlier scene so a rebuild starts empty; static fields such as the marker
		// table stay, and this entry is overwritten, not added twice.
		Engine.Clear();
		// Markers of event:/Music come every 0.5 s of playback, and only for an instance whose
		// callback mask includes TIMELINE_MARKER: at pitch 1, a frame moving playback from 0.45 to
		// 1.05 s passes markers 1 and 2 and calls back twice.
		RuntimeManager.bankMarkers["event:/Music"] = 0.5f;

		GameObject logo = new GameObject("Logo");
		// The first clip added is the one Play() starts; once 0.2 s has passed, PlaySound is sent
		// to every component of Logo, and the Once clip halts after 1 s.
		logo.AddComponent<Animation>().AddClip("logo", 1f, WrapMode.Once, (0.2f, "PlaySound"));
		logo.AddComponent<LogoHelper>();
		Emitter(logo, "event:/SFX/sfx_logo");
		new GameObject("GameManager").AddComponent<GameManager>().Logo = logo;
		new GameObject("Beats").AddComponent<Beats>();

		UIGameplay ui = new GameObject("UIGameplay").AddComponent<UIGameplay>();
		ui.FeedbackMessage = Label("FeedbackMessage");
		ui.FeedbackMessageAnim = ui.FeedbackMessage.gameObject.AddComponent<Animation>();
		ui.FeedbackMessageAnim.AddClip("feedbackPop", 0.5f);
		ui.ScoreLabel = Label("ScoreLabel");
		ui.ScoreLabelAnim = ui.ScoreLabel.gameObject.AddComponent<Animation>();
		ui.ScoreLabelAnim.AddClip("scorePop", 0.3f);
		ui.HighScoreLabel = Label("HighScoreLabel");

		GameObject cameraManager = new GameObject("CameraManager");
		cameraManager.AddComponent<Animation>().AddClip("shake", 0.3f);
		cameraManager.AddComponent<CameraManager>();

		ParticleManager particles = new GameObject("ParticleManager").AddComponent<ParticleManager>();
		particles.bossParticle = new GameObject("BossParticle");
		// Hidden objects get no Awake, Start or Update and cannot be found by GameObject.Find
		// until shown, so the reference is kept here.
		particles.bossParticle.SetActive(false);
		particles.dropParticle = new GameObject("DropParticle").AddComponent<ParticleSystem>();
		Emitter(particles.gameObject, "event:/SFX/sfx_erupt");

		GameObject buttonManager = new GameObject("ButtonManager");
		Animation buttonClips = buttonManager.AddComponent<Animation>();
		// The event sits at the clip's end: the frame that crosses 0.5 s halts the clip, yet
		// StartGame is still sent, because passed events are gathered before the halt.
		buttonClips.AddClip("ShowGameBtns", 0.5f, WrapMode.Once, (0.5f, "StartGame"));
		buttonClips.AddClip("ReplayBtn", 0.5f);
		buttonManager.AddComponent<ButtonManager>();
		GameObject startButton = new GameObject("StartButton");
		startButton.AddComponent<StartButton>().Key = KeyCode.Space;
		Emitter(startButton, "event:/SFX/sfx_start");

		PatternChecker checker = new GameObject("PatternChecker").AddComponent<PatternChecker>();
		checker.As = Sprite("As");
		checker.Bs = Sprite("Bs");
		checker.Cs = Sprite("Cs");
		checker.A = Button("A", 'A', KeyCode.LeftArrow, checker.As);
		checker.B = Button("B", 'B', KeyCode.UpArrow, checker.Bs);
		checker.C = Button("C", 'C', KeyCode.RightArrow, checker.Cs);
		checker.TapMessage = Label("TapMessage").gameObject;

		// The field's object is named DrumManager, so a search by name must use that name.
		checker.TapButton = new GameObject("DrumManager");
		Animation drumClips = checker.TapButton.AddComponent<Animation>();
		drumClips.AddClip("drumIn", 0.3f);
		drumClips.AddClip("drumTap", 0.15f);
		checker.TapButton.AddComponent<DrumManager>();
		Emitter(checker.TapButton, "event:/SFX/sfx_drum");

		checker.Linda = new GameObject("Linda");
		Linda linda = checker.Linda.AddComponent<Linda>();
		linda.StartY = -3;
		linda.EndY = 0;
		linda.RisingSpeed = 5;
		linda.RiseAmount = 0.5f;
		linda.FallAmount = 0.5f;

		BossManager bosses = new GameObject("BossManager").AddComponent<BossManager>();
		Emitter(bosses.gameObject, "event:/SFX/sfx_roar");
		// Bosses are named Boss1 to Boss3 and start hidden, so Find cannot reach them; only the
		// bossGo list holds them, in that order.
		for (int i = 1; i <= 3; i++) {
			GameObject boss = new GameObject("Boss" + i);
			Animation stages = boss.AddComponent<Animation>();
			// These clips loop, wrapping their time, while stage4 halts after 2 s and sends
			// ShowNextBoss from its last moment.
			for (int stage = 1; stage <= 3; stage++) stages.AddClip("stage" + stage, 1f, WrapMode.Loop);
			stages.AddClip("stage4", 2f, WrapMode.Once, (2f, "ShowNextBoss"));
			boss.AddComponent<AH_ShowNextBoss>();
			Emitter(boss, "event:/SFX/sfx_boss" + i + "_roar");
			boss.SetActive(false);
			bosses.bossGo.Add(boss);
		}
	}

	static UILabel Label(string name) {
		return new GameObject(name).AddComponent<UILabel>();
	}

	static void Emitter(GameObject go, string path) {
		go.AddComponent<StudioEventEmitter>().Event = path;
	}

	/// <summary>
	/// The throw clip sends DoSplash to this sprite's components 0.3 s into its 0.5 s run; Button
	/// hands this Animation to an answering button.
	/// </summary>
	static GameObject Sprite(string name) {
		GameObject sprite = new GameObject(name);
		sprite.AddComponent<SpriteRenderer>();
		sprite.AddComponent<SplashHelper>();
		sprite.AddComponent<Animation>().AddClip("throw", 0.5f, WrapMode.Once, (0.3f, "DoSplash"));
		return sprite;
	}

	/// <summary>
	/// "buttonPop" lasts 1 s, the time to answer; its end is a miss.
	/// </summary>
	static GameObject Button(string name, char letter, KeyCode key, GameObject sprite) {
		GameObject go = new GameObject(name);
		button logic = go.AddComponent<button>();
		logic.Letter = letter;
		logic.Key = key;
		logic.ThrowSacrifice = sprite.GetComponent<Animation>();
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<AH_ButtonMissed>();
		Animation clips = go.AddComponent<Animation>();
		// DoMiss reaches this object's components, AH_ButtonMissed among them, only after 1 s of
		// buttonPop; stopping it or playing another clip such as pulsing before then halts it at
		// time 0, so no miss is sent.
		clips.AddClip("buttonPop", 1f, WrapMode.Once, (1f, "DoMiss"));
		clips.AddClip("pulsing", 0.5f, WrapMode.Loop);
		return go;
	}
}
