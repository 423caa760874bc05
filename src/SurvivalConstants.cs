/*
 * Drives survival mode difficulty. Start resets the static score and per-hit increment. While the
 * player exists, each 30-second period starts a coroutine that waits 30 more seconds, then speeds
 * up enemies and adjusts the LevelManager spawn settings.
 */
using UnityEngine;
using System.Collections;

public class SurvivalConstants : MonoBehaviour {

    public static int gameScore;
    public static int addScore;

    Transform player;

    float survivalCurrentTime;
    float survivalLevelUpTime     = 30.0f;

    EnemyManager eMS;

	void Start ()
    {
        addScore  = 10;
        gameScore = 0;

        player = GameObject.FindWithTag("Player").transform;
        eMS    = Camera.main.GetComponent<EnemyManager>();
	}
	
	void Update ()
    {
        // survivalCurrentTime starts at 0, so the first trigger comes once Time.time passes 30 s,
        // and its change lands about 30 s later.
        if ((Time.time - survivalCurrentTime > survivalLevelUpTime) && player != null)
        {
            survivalCurrentTime = Time.time;
            StartCoroutine("enemyIncSpeed", survivalLevelUpTime);
        }
	}
	
	void SurvivalOptions()
	{
		// Speed rises 3% per step, so 5.0 becomes 5.15.
		eMS.enemySpeed += eMS.enemySpeed*3.0f/100.0f;

        LevelManager.bonusPossibility   += 2;
        LevelManager.minTime            -= 0.1f;
        LevelManager.maxTime            -= 0.1f;

        if (LevelManager.spawners <= 15)
            LevelManager.spawners += 1;

        if(LevelManager.enemyIndex <=13)
            LevelManager.enemyIndex +=1;
    }
	
	IEnumerator enemyIncSpeed(float time)
	{
        yield return new WaitForSeconds(time);

        SurvivalOptions();

        yield break;
	}
}
