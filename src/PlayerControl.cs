/*
 * Moves the player toward the pointer, counts the hits it takes and applies pickups. Update casts
 * a ray from the camera through the pointer while Fire1 is held, turning toward the hit point and
 * advancing until it is within 1.25 units. Damage raises the shared hitPoint and, at ten, shows
 * the lose message, plays a sound, scores a survival run and destroys the player. OnTriggerEnter
 * handles five bonus tags. The timed ones start a named coroutine that later undoes the effect and
 * lets that bonus drop again through a flag on a camera component.
 */
using UnityEngine;
using System.Collections;

public class PlayerControl : MonoBehaviour 
{

	private Ray ray;
	private RaycastHit hit;
    public GameObject fireworksParticle;
    public AudioSource addhpSound;
    public AudioSource enableShield;
    public AudioSource activateFasterFire;
    public AudioSource pauseEnemiesSound;
    public AudioSource exploisonOfEnemy;
    public AudioSource failedSound;
    private GameObject[] scenedEnemies;
    public GameObject explosionParticle;

    /// <summary>
    /// Seconds that each timed bonus lasts, passed to the matching coroutine.
    /// </summary>
    private float shieldMaxTime = 7f;
    private float incFireRateMaxTime = 7f;
    private float pauseAllEnemiesTime = 4f;
    private float showBombIconTime = 1f;
   
    void Start () 
    {
        // Cleared so other code sees a live player. The first child's renderer is the shield
        // visual, hidden until a shield bonus is picked up.
        GameConstants.playerdead = false;
        transform.GetChild(0).transform.renderer.enabled = false;
	}
	
	void Update () 
    {
        // Outside survival the script disables itself once the game ends. The rest of this frame
        // still runs.
        if (GameConstants.gameEnd && Application.loadedLevelName != "Survival")
        {
            enabled = false;
        }
        print(LevelManager.minTime);

		if(Input.GetButton("Fire1")) 
        {
			ray = Camera.main.ScreenPointToRay(Input.mousePosition); 
			if(Physics.Raycast(ray,out hit,1000))
            {
				// Distance ignores height because the hit point is flattened to the player's y.
				// The player advances at 13 units per second only while farther than 1.25 units,
				// but keeps turning either way.
				if(Vector3.Distance(new Vector3(hit.point.x,transform.position.y,hit.point.z),transform.position) > 1.25f) 
                {
					transform.position += transform.TransformDirection (Vector3.forward) * Time.deltaTime*13;
				}
				// Slerp by deltaTime*10 covers a fraction of the remaining angle each frame,
				// easing the turn toward the target.
				transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(new Vector3(hit.point.x,transform.position.y,hit.point.z) - transform.position),Time.deltaTime*10);
			}	
		}
		
	}

	public void Damage()
	{
		// hitPoint counts damage taken, not health left: it is 0 after a reset and the player dies
		// when it reaches 10.
		LevelManager.hitPoint++;

        if (LevelManager.hitPoint >= 10)
		{
			if (GameConstants.english)
			{
				GameObject.Find("YouLose").guiTexture.enabled = true;
			}

			else
			{	
				GameObject.Find("kaybettin").guiTexture.enabled = true;
			}

            AudioSource failedSoundC = Instantiate(failedSound, transform.position, Quaternion.identity) as AudioSource;
            Destroy(failedSoundC.gameObject, 4.5f);

            if(Application.loadedLevelName == "Survival")
            {
                // The survival high score is computed while the player object still exists.
                Camera.main.GetComponent<HighScoreControl>().CalculateHighScore();
            }

            Destroy(gameObject);
            // Destroy takes effect at the end of the frame, so this flag is still set.
            GameConstants.playerdead = true; 
		}
	}

    void OnTriggerEnter (Collider col)
    {
        if(col.transform.tag == "bonus")
        {
            GameObject FW = Instantiate(fireworksParticle, transform.position, Quaternion.identity) as GameObject;
            Destroy(FW, 0.3f);
            AudioSource addhpSoundC = Instantiate(addhpSound, transform.position, Quaternion.identity) as AudioSource;
            Destroy(addhpSoundC.gameObject, 1.7f);
            Destroy(col.gameObject);

            // The health bonus lowers the damage count by one but never below zero.
            if (LevelManager.hitPoint > 0)
            {
                LevelManager.hitPoint--;
            }
        }

        if (col.transform.tag == "bonus2" )
        {
            GameObject FW = Instantiate(fireworksParticle, transform.position, Quaternion.identity) as GameObject;
            Destroy(FW, 0.3f);
            AudioSource enableShieldC = Instantiate(enableShield, transform.position, Quaternion.identity) as AudioSource;
            Destroy(enableShieldC.gameObject, 2f);
            Destroy(col.gameObject);
            // The shield adds a sphere collider of radius 1.02 and renames the object to Shield,
            // which is the name ProjectileManager checks before calling Damage.
            SphereCollider CS = gameObject.AddComponent<SphereCollider>();
            CS.radius = 1.02f;
            transform.name = "Shield";
            transform.GetChild(0).transform.renderer.enabled = true;
            GameObject.Find("shield_").guiTexture.enabled = true;

            // Starting the coroutine by string name is what lets the StopCoroutine call inside it
            // refer to the same name.
            StartCoroutine("bonus2Time", shieldMaxTime);

        }

        if (col.transform.tag == "bonus3")
        {
            GameObject FW = Instantiate(fireworksParticle, transform.position, Quaternion.identity) as GameObject;
            Destroy(FW, 0.3f);
            AudioSource activateFasterFireC = Instantiate(activateFasterFire, transform.position, Quaternion.identity) as AudioSource;
            Destroy(activateFasterFireC.gameObject, 2f);
            Destroy(col.gameObject);
            // bonus3Time later sets fireRate to 0.15, twice this value.
            gameObject.GetComponent<BulletX>().fireRate = 0.075f;
            GameObject.Find("fasterfire").guiTexture.enabled = true;

            StartCoroutine("bonus3Time", incFireRateMaxTime);
        }

        if (col.transform.tag == "bonus4")
        {
            // Slow-down bonus: minTime rises by 4 and enemySpeed is scaled by 0.01. bonus4Time
            // later multiplies by 100 and subtracts 4, so a speed of 5 becomes 0.05 and then about
            // 5 again.
            LevelManager.minTime += 4f;
            GameObject FW = Instantiate(fireworksParticle, transform.position, Quaternion.identity) as GameObject;
            Destroy(FW, 0.3f);
            AudioSource pauseEnemiesSoundC = Instantiate(pauseEnemiesSound, transform.position, Quaternion.identity) as AudioSource;
            Destroy(pauseEnemiesSoundC.gameObject, 2f);
            Destroy(col.gameObject);
            Camera.main.GetComponent<EnemyManager>().enemySpeed = Camera.main.GetComponent<EnemyManager>().enemySpeed * 0.01f;
            GameObject.Find("StopEnemiesGUI").guiTexture.enabled = true;

            StartCoroutine("bonus4Time", pauseAllEnemiesTime);
        }

        if (col.transform.tag == "bonus5")
        {
            GameObject FW = Instantiate(fireworksParticle, transform.position, Quaternion.identity) as GameObject;
            Destroy(FW, 0.3f);

            AudioSource _exploison = Instantiate(exploisonOfEnemy, transform.position, Quaternion.identity) as AudioSource;
            Destroy(_exploison.gameObject, 1.5f);

            Destroy(col.gameObject);

            // Captures every object tagged enemy at this moment. Each one gets an explosion and is
            // destroyed, and in survival each adds addScore to gameScore.
            scenedEnemies = GameObject.FindGameObjectsWithTag("enemy");

            GameObject.Find("allBomb").guiTexture.enabled = true;

            StartCoroutine("bonus5Time", showBombIconTime);

            foreach (GameObject obj in scenedEnemies)
            {
                GameObject partic = Instantiate(explosionParticle, obj.transform.position, Quaternion.identity) as GameObject;
                
                Destroy(partic, 0.45f);

                if (Application.loadedLevelName == "Survival")
                {
                    SurvivalConstants.gameScore += SurvivalConstants.addScore * 1;
                }

                Destroy(obj);
            }
            
        }
    }

    /// <summary>
    /// After the delay, this removes the SphereCollider that GetComponent finds, restores the
    /// Player name, and hides the shield visual and icon. It then allows the shield to drop again
    /// through EnemyManager in Scene1 and Survival, or through BossLevelBonusPoss in any other
    /// scene.
    /// </summary>
    IEnumerator bonus2Time(float time)
    {
        yield return new WaitForSeconds(time);
        Destroy(transform.GetComponent<SphereCollider>());
        transform.name = "Player";

        if (Application.loadedLevelName == "Scene1" || Application.loadedLevelName == "Survival")
        {
            Camera.main.GetComponent<EnemyManager>().CreateBonus2Possibility = true;
        }
        else
        {
            Camera.main.GetComponent<BossLevelBonusPoss>().CreateBonus2Possibility = true;
        }

        GameObject.Find("shield_").guiTexture.enabled = false;
        transform.GetChild(0).transform.renderer.enabled = false;
        StopCoroutine("bonus2Time");
    }

    /// <summary>
    /// Chooses which component's flag to re-enable by scene, as bonus2Time does.
    /// </summary>
    IEnumerator bonus3Time(float time)
    {
        yield return new WaitForSeconds(time);
        gameObject.GetComponent<BulletX>().fireRate = 0.15f;

        if (Application.loadedLevelName == "Scene1" || Application.loadedLevelName == "Survival")
        {
            Camera.main.GetComponent<EnemyManager>().CreateBonus3Possibility = true;
        }
        else
        {
            Camera.main.GetComponent<BossLevelBonusPoss>().CreateBonus3Possibility = true;
        }
        GameObject.Find("fasterfire").guiTexture.enabled = false;
        StopCoroutine("bonus3Time");
    }

    /// <summary>
    /// Unlike the shield and fire-rate timers, this always re-enables the bonus through
    /// EnemyManager, whatever the scene.
    /// </summary>
    IEnumerator bonus4Time(float time)
    {
        yield return new WaitForSeconds(time);
        Camera.main.GetComponent<EnemyManager>().enemySpeed = Camera.main.GetComponent<EnemyManager>().enemySpeed * 100;

        Camera.main.GetComponent<EnemyManager>().CreateBonus4Possibility = true;

        GameObject.Find("StopEnemiesGUI").guiTexture.enabled = false;
        LevelManager.minTime -= 4f;
        StopCoroutine("bonus4Time");
    }

    IEnumerator bonus5Time(float time)
    {
        yield return new WaitForSeconds(time);
        GameObject.Find("allBomb").guiTexture.enabled = false;

        Camera.main.GetComponent<EnemyManager>().CreateBonus5Possibility = true;
        StopCoroutine("bonus5Time");
    }
}
