/*
 * Plays the FMOD Studio event emitter on the same object.
 */
using UnityEngine;

public class LogoHelper: MonoBehaviour {

	public void PlaySound() {
		gameObject.GetComponent<FMODUnity.StudioEventEmitter> ().Play ();
	}
}
