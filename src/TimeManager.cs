/*
 * Ends a timed level once the time since currentTime passes LevelManager.timeLimit. It then shows
 * a completion banner and plays a sound. After 4.25 seconds it applies the next level's settings
 * and loads the post-level menu, or the Boss scene once levelCount passes 20.
 */
using UnityEngine;
using System.Collections;

public class TimeManager : MonoBehaviour {

    public AudioSource advanceNextLevel;

    public float currentTime;

    Transform player;
    int currentHP;

    float waitAfterCompleteTime = 4.25f;

    void Start ()
	{
        player = GameObject.FindWithTag("Player").transform;
        currentTime =  Time.time;
        currentHP = LevelManager.hitPoint;
	}
	
	void Update () {

        if ((Time.time - currentTime > LevelManager.timeLimit) && (LevelManager.levelCount <= 20) && !GameConstants.gameEnd && player != null)
        {
            LevelManager.levelCount++;
            // Setting gameEnd stops this branch from firing again on later frames, and it also
            // disables TimeSlider.
            GameConstants.gameEnd = true;

            if (GameConstants.english)
                GameObject.Find("completedArea").guiTexture.enabled = true;
            else
                GameObject.Find("tamamladin").guiTexture.enabled = true;

            AudioSource audioSource = Instantiate(advanceNextLevel, transform.position, Quaternion.identity) as AudioSource;
            Destroy(audioSource.gameObject, 4.5f);

            StartCoroutine("waitAfterComplete", waitAfterCompleteTime);
        }
	}
	
	void LevelOptions()
	{
		if((LevelManager.levelCount <= 20))
        {
            // Hit points return to the value captured at Start before any bonus is added.
            LevelManager.hitPoint = currentHP;

            // On every fourth level one hit point is added while the count is at most 5, so it
            // tops out at 6.
            if ((LevelManager.levelCount % 4 == 0) && (LevelManager.hitPoint <= 5) )
                LevelManager.hitPoint += 1;

            LevelManager.bonusPossibility     += 2;

            LevelManager.minTime              -= 0.05f;
            LevelManager.maxTime              -= 0.1f;

            LevelManager.backgroundID +=1;
            // The limit grows 5% per level, so 60 becomes 63.
            LevelManager.timeLimit    += (LevelManager.timeLimit*5)/100.0f;
            currentTime                 = LevelManager.timeLimit;
            
            if((LevelManager.levelCount % 2 == 0) && (LevelManager.spawners <= 16))
            {
                LevelManager.spawners += 1;
            }
            
            if((LevelManager.levelCount % 2 == 0) && (LevelManager.enemyIndex <= 14))
            {
                LevelManager.enemyIndex += 1;
            }
		}
    }
	
	IEnumerator waitAfterComplete(float time)
	{
        yield return new WaitForSeconds(time);
		
		LevelOptions();
		if(LevelManager.levelCount <= 20)
		Application.LoadLevel("postlevelmenu");
		else
		Application.LoadLevel("Boss");
		
		StopCoroutine("waitAfterComplete");
	}
}
