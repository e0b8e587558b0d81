/*
 * Shows gameplay feedback and score through a static instance set in Awake, so every static method
 * needs that Awake to have run first. Outside gameplay, ShowGood and ShowBad do nothing; otherwise
 * a hit adds one point and a miss ends the game. ShowFinalScore enlarges and loops the score
 * display, and ClearText resets it.
 */
using UnityEngine;

public class UIGameplay : MonoBehaviour {
	public static UIGameplay instance;
	public UILabel FeedbackMessage;
	public Animation FeedbackMessageAnim;
	public UILabel ScoreLabel;
	public Animation ScoreLabelAnim;
    public UILabel HighScoreLabel;

	void Awake () {
		// Must come before ClearText, which reads the static instance.
		instance = this;
		ClearText();
	}

	public static void ShowGood () {
		if (!GameManager.IsGameplay()) return;

		instance.FeedbackMessage.enabled = true;
		instance.FeedbackMessage.color = Color.yellow;
		instance.FeedbackMessage.text = "Great!";
		instance.FeedbackMessageAnim.Play();
		ScoreManager.AddScore(1);
	}

	public static void ShowBad (string txt = "Missed!") {
		if (!GameManager.IsGameplay()) return;

		instance.FeedbackMessage.color = Color.red;
		instance.FeedbackMessage.enabled = true;
		instance.FeedbackMessage.text = txt;
		instance.FeedbackMessageAnim.Play();
		GameManager.EndGame();
	}

	public static void HideGoodBad () {
		instance.FeedbackMessage.enabled = false;
	}

	public static void UpdateScore (int i) {
		// Restores the size that ShowFinalScore raises to 44.
		instance.ScoreLabel.fontSize = 26;
		instance.ScoreLabel.text = i.ToString();
		instance.ScoreLabelAnim.Play();
	}

    public static void ShowFinalScore (int highscore) {
        instance.ScoreLabel.fontSize = 44;
        // Empty means no score was shown since the last ClearText, so a scoreless game displays 0.
        if (instance.ScoreLabel.text == string.Empty) instance.ScoreLabel.text = "0";
		instance.ScoreLabel.GetComponent<Animation>().Play();
		instance.ScoreLabel.GetComponent<Animation>().wrapMode = WrapMode.Loop;
		instance.HighScoreLabel.text = "top : " + highscore.ToString();
	}

    public static void ClearText () {
		instance.ScoreLabel.text = string.Empty;
		instance.ScoreLabel.GetComponent<Animation>().Stop();
		// Undoes the looping set by ShowFinalScore.
		instance.ScoreLabel.GetComponent<Animation>().wrapMode = WrapMode.Default;
		instance.HighScoreLabel.text = string.Empty;
		instance.FeedbackMessage.text = string.Empty;
		HideGoodBad();
	}
}
