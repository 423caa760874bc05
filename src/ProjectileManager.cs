/*
 * Drives a projectile that is destroyed when it leaves the play area or hits something. A bullet
 * hit destroys both, rolls a number from 0 to 5 and may drop a bonus at the projectile's spot.
 * Hitting the player calls Damage unless the player is named Shield. Bonuses 2 and 3 are gated by
 * flags on the camera's BossLevelBonusPoss, which are cleared on a drop and set again by
 * PlayerControl's coroutines when the effect ends.
 */
using UnityEngine;

public class ProjectileManager : MonoBehaviour 
{
    public GameObject Bonus;
    public GameObject Bonus2;
    public GameObject Bonus3;
    public GameObject tinyExplosionParticle;
    public AudioSource exploison;

	void Start () 
    {
	
	}
	
	void Update () 
    {
        // The area spans -33 to 33 on x and -17.5 to 17.75 on z.
        if( transform.position.x<-33 || transform.position.x>33 || transform.position.z<-17.5f || transform.position.z>17.75f)
        {
            Destroy(gameObject);
        }
	
	}

	void OnTriggerEnter (Collider col)
	{
		if(col.gameObject.tag == "bullet")
        {
			Destroy(col.gameObject);

            // Integer Random.Range excludes its maximum, giving 0 to 5. With BonusNumber values 3,
            // 2 and 1, each bonus has a one-in-six chance per hit before its flag check; the plain
            // bonus has no flag.
            LevelManager.RndObject = Random.Range(0, 6);

            if (LevelManager.RndObject == LevelManager.BonusNumber)
            {
                CreateBonus();
            }

   
            else if (LevelManager.RndObject == LevelManager.BonusNumber2 && Camera.main.GetComponent<BossLevelBonusPoss>().CreateBonus2Possibility)
            {
                CreateBonus2();
                // Clearing the flag stops a second shield bonus dropping until bonus2Time sets it
                // again.
                Camera.main.GetComponent<BossLevelBonusPoss>().CreateBonus2Possibility = false;

                
            }

            else if (LevelManager.RndObject == LevelManager.BonusNumber3 && Camera.main.GetComponent<BossLevelBonusPoss>().CreateBonus3Possibility)
            {
                CreateBonus3();
                Camera.main.GetComponent<BossLevelBonusPoss>().CreateBonus3Possibility = false;
            }

            // The small explosion appears at the bullet's position, and the sound plays at the
            // projectile's position.
            GameObject tinyExp = Instantiate(tinyExplosionParticle, col.transform.position, Quaternion.identity) as GameObject;
            Destroy(tinyExp, 1f);

            AudioSource _exploison = Instantiate(exploison, transform.position, Quaternion.identity) as AudioSource;
            Destroy(_exploison.gameObject, 1.5f);

            Destroy(gameObject);
		}

        if (col.gameObject.tag == "Player")
        {
            // A shielded player takes no damage, but the projectile still explodes and is
            // destroyed.
            if(col.transform.name != "Shield")
            {
                col.GetComponent<PlayerControl>().Damage();   
            }
            GameObject tinyExp = Instantiate(tinyExplosionParticle, col.transform.position, Quaternion.identity) as GameObject;
            Destroy(tinyExp, 1f);

            AudioSource _exploison = Instantiate(exploison, transform.position, Quaternion.identity) as AudioSource;
            Destroy(_exploison.gameObject, 1.5f);

            Destroy(gameObject);
        }
	}

    void CreateBonus()
    {
        // Bonuses spawn at height 3, directly over the projectile's x and z.
        Instantiate(Bonus, new Vector3(transform.position.x, 3, transform.position.z), Quaternion.identity);

    }

    void CreateBonus2()
    {
        Instantiate(Bonus2, new Vector3(transform.position.x, 3, transform.position.z), Quaternion.identity);

    }

    void CreateBonus3()
    {
        Instantiate(Bonus3, new Vector3(transform.position.x, 3, transform.position.z), Quaternion.identity);

    }
}
