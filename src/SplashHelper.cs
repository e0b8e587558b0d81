/*
 * Makes a splash with particles, a camera shake, good feedback and its own impact sound, which is
 * created in Start and released on destroy.
 */
using UnityEngine;

public class SplashHelper : MonoBehaviour {
    FMOD.Studio.EventInstance sound;
	// Use this for initialization
	void Start () {
        sound = FMODUnity.RuntimeManager.CreateInstance("event:/SFX/sfx_tossimpact");
    }

    void OnDestroy()
    {
        sound.release();
    }

    public void DoSplash()
    {
        ParticleManager.DoSacrificeParticles();
        CameraManager.ShakeCamera();
        UIGameplay.ShowGood();
        sound.start();
    }
}
