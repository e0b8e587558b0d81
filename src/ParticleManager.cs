/*
 * Plays particle and sound effects through static methods that reach the scene object via
 * instance, so Awake must run before any of them is called. Boss particles start once on their
 * own, 1.3 real seconds after Awake, and can be switched on or off later. Each sacrifice emits 30
 * drop particles and starts the shared impact sound.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour {
	public static ParticleManager instance;

	public GameObject bossParticle;
	public ParticleSystem dropParticle;

	private bool playedErupt = false;

	private float startSeconds;

    static FMOD.Studio.EventInstance impactSound;

	void Awake(){
		instance = this;
		startSeconds = Time.realtimeSinceStartup;
        impactSound = FMODUnity.RuntimeManager.CreateInstance("event:/SFX/sfx_tossimpact");
    }

	/// <summary>
	/// Frees the sound instance that Awake created.
	/// </summary>
	void OnDestroy(){
		impactSound.release();
	}

	void Update(){
		if (Time.realtimeSinceStartup - startSeconds > 1.3f && !playedErupt) {
			StartBossParticles ();
			playedErupt = true;
		}
	}

	public static void StartBossParticles(){
		instance.bossParticle.SetActive (true);
		instance.gameObject.GetComponent<FMODUnity.StudioEventEmitter> ().Play ();
	}

	public static void StopBossParticles(){
		instance.bossParticle.SetActive (false);
	}

	public static void DoSacrificeParticles(){
		instance.dropParticle.Emit (30);
        impactSound.start();
    }
}
