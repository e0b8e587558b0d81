using UnityEngine;
using System.Collections.Generic;

public class BossManager : MonoBehaviour {
    public static BossManager instance;

    public List<GameObject> bossGo = new List<GameObject>();
    private int _lastBoss;
    private Animation bossAnim;
    private int _curLevel = 1;

	void Awake () {
        instance = this;
    }

    public void ShowRandomBoss()
    {
        int listSize = bossGo.Count;
        // At least two bosses are needed, or the no-repeat pick below could not avoid the last
        // one.
        if (listSize > 1)
        {
            ParticleManager.StopBossParticles();
            _curLevel = 1;
            // The max is exclusive, so the range is 0 to listSize-1. A repeat moves to the next
            // index and wraps to 0. With three bosses and last 1, picks 0,1,2 become 0,2,2.
            // _lastBoss starts at 0, so boss 0 is avoided on the first pick too.
            int randomNum = Random.Range(0, listSize);

            //If the random number is the same as last time
            if (randomNum == _lastBoss)
            {
                //move to the next boss
                randomNum++;
            }
            //If the random exceeds the bounds (mainly because of
            //increments)
            if (randomNum >= listSize)
            {
                //reset to the first boss
                randomNum = 0;
            }

            //hide the all bosses
            for (int i = 0; i < listSize; i++)
            {
                //show the one matching the index
                bossGo[i].SetActive(i == randomNum);
            }

            // UpgradeBoss relies on this being set first.
            bossAnim = bossGo[randomNum].GetComponent<Animation>();
            bossAnim.Play("stage" + _curLevel);
            _lastBoss = randomNum;
        }
        else
        {
            Debug.LogError("You need to have at least 2 bosses to show random boss");
        }
    }

    public void HideAllBosses()
    {
        //for all bosses
        for (int i = 0; i < bossGo.Count; i++)
        {
            //hide them all
            bossGo[i].SetActive(false);
        }
    }

    /// <summary>
    /// Levels run 1 to 4, one step per call; calls at level 4 do nothing.
    /// </summary>
    public void UpgradeBoss()
    {
        //if the boss is at max level
        if (_curLevel >= 4)
        {
            //exit
            return;
        }
        //otherwise
        //increment the level
        _curLevel++;
        //play the animation for the level
        bossAnim.Play("stage" + _curLevel);

        //if the boss has reached max level
        if (_curLevel == 4)
        {
            //start the boss particles
            ParticleManager.StartBossParticles();
            // These sounds play only on the step that reaches 4.
            gameObject.GetComponent<FMODUnity.StudioEventEmitter>().Play();
            bossGo[_lastBoss].gameObject.GetComponent<FMODUnity.StudioEventEmitter>().Play();
        }
    }
}
