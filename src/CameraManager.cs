/*
 * Exposes a static shake that plays the default animation cached in Awake.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
	private static Animation anim;

	void Awake(){
		anim = GetComponent<Animation> ();
	}
    public static void ShakeCamera() {
		anim.Play ();
	}
}
