/*
 * Drives the round lifecycle through a static game state that starts as Intro in Awake, becomes
 * Gameplay in StartGame and becomes EndGame in EndGame. StartGame resets score, patterns and
 * beats, then shows a random boss. EndGame acts only during Gameplay: it stops the beats,
 * finalizes the score, shows the replay buttons and hides the bosses.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
    public static GameManager instance;

    public GameObject Logo;

    public static GameState gameState = GameState.Intro;


    // Use this for initialization
    void Awake () {
        instance = this;
        gameState = GameState.Intro;
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }

    /// <summary>
    /// False until the first StartGame, so the logo animation is skipped on the first round and
    /// played on every later one.
    /// </summary>
    private static bool showLogo = false;

    public static void StartGame()
    {
        ParticleManager.StopBossParticles();
        ParticleManager.DoSacrificeParticles();
        CameraManager.ShakeCamera(); 
        ScoreManager.ResetScore();

        gameState = GameState.Gameplay;
        UIGameplay.ClearText();

        PatternChecker.instance.Reset();
        Beats.instance.ResetBeats();
        Beats.instance.StartBeats();
        BossManager.instance.ShowRandomBoss();

        if (showLogo)
        {
            instance.Logo.GetComponent<Animation>().Play();
        }
        showLogo = true;
    }

    public static void EndGame()
    {
        // Returns early outside Gameplay, so repeated or early calls do nothing.
        if (IsGameplay())
        {
            Beats.instance.StopBeats();
            Beats.instance.End();
            CameraManager.ShakeCamera();
            ScoreManager.FinializeScore();

            ButtonManager.ShowReplayButtons();

            gameState = GameState.EndGame;
            BossManager.instance.HideAllBosses();
        }
    }

    public static void ShowIntro()
    {
        Debug.Log("Playing Intro");
    }

    public static bool IsGameplay()
    {
        return (gameState == GameState.Gameplay);
    }
}
