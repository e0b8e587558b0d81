/*
 * Keeps a static score and pushes each change to the gameplay UI. On finalize, it stores the score
 * under "Highscore" if it beats the saved value.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {
    private static int score;

    public static void ResetScore()
    {
        score = 0;
        UpdateScore();
    }

    public static void AddScore(int i = 1)
    {
        score += i;
        UpdateScore();
    }

    public static void FinializeScore()
    {
        int oldHighScore = PlayerPrefs.GetInt("Highscore", 0);
        if (score > oldHighScore)
        {
            PlayerPrefs.SetInt("Highscore", score);
        }
        // Gets the previous best, which was read before any save.
        UIGameplay.ShowFinalScore(oldHighScore);
    }

    private static void UpdateScore()
    {
        UIGameplay.UpdateScore(score);
    }
}
