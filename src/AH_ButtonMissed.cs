/*
 * Shows a "Missed!" message on the gameplay UI whenever DoMiss runs.
 */
using UnityEngine;

public class AH_ButtonMissed: MonoBehaviour {

    public void DoMiss () {
        UIGameplay.ShowBad("Missed!");
	}
}
