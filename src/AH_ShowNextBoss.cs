/*
 * Forwards a call to BossManager's shared instance to show a random boss.
 */
using UnityEngine;

public class AH_ShowNextBoss : MonoBehaviour {

	public void ShowNextBoss() {
		BossManager.instance.ShowRandomBoss();
	}
}
