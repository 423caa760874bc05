/*
 * Moves an enemy toward the player and resolves its collisions. A bullet kills it and may drop one
 * bonus, and touching the player deals damage unless the contact is the shield. Speed comes from
 * EnemyManager each frame, bonus rates and numbers come from LevelManager, and the score goes into
 * SurvivalConstants.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	private int hitCount = 0;
	private Transform player;
	public GameObject explosionParticle;
	private EnemyManager eM;
	public GameObject Bonus;
	public GameObject Bonus2;
	public GameObject Bonus3;
	public GameObject Bonus4;
	public GameObject Bonus5;

	public AudioSource exploisonOfEnemy;

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("Player").transform;
		eM = Camera.main.GetComponent<EnemyManager>();
	}
	
	// Update is called once per frame
	void Update () {
		if (GameConstants.gameEnd && Application.loadedLevelName != "Survival")
			enabled = false;
		if(player != null) {
			// Rotation eases toward the player by deltaTime * 1.5 per frame, then the enemy moves
			// along its own forward axis, so it curves in rather than heading straight at the
			// player.
			this.transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.LookRotation(player.transform.position - transform.position),Time.deltaTime * 1.5f);
			this.transform.position += this.transform.TransformDirection(Vector3.forward) * Time.deltaTime * eM.enemySpeed; 
		}
	}
	void OnTriggerEnter(Collider col) {
		if(col.gameObject.tag == "bullet") {
			Destroy(col.gameObject);
			hitCount += 1;
			// hitCount starts at 0, so the first hit already meets this test and the enemy dies on
			// one bullet.
			if(hitCount >= 1) {
				// Enemy Explosions Particle
				GameObject enemyExplos = Instantiate(explosionParticle, transform.position, Quaternion.identity) as GameObject;
				Destroy(enemyExplos,0.45f);
				AudioSource exploisonOfEnemyC = Instantiate(exploisonOfEnemy, transform.position, Quaternion.identity) as AudioSource;
				Destroy(exploisonOfEnemyC.gameObject,1.5f);
				// Random.Range with ints excludes the upper bound: with bonusPossibility 10 the
				// roll is 0 to 9, so each bonus number has a one-in-ten chance. At most one bonus
				// drops per kill, because the branches below form an else-if chain.
				LevelManager.RndObject = Random.Range(0, LevelManager.bonusPossibility);
				// The first bonus has no once-only flag, but it is skipped while
				// LevelManager.hitPoint is 0.
				if(LevelManager.RndObject == LevelManager.BonusNumber && LevelManager.hitPoint != 0) {
					CreateBonus();
				}
				else if(LevelManager.RndObject == LevelManager.BonusNumber2 && (Application.loadedLevelName == "Scene1" || Application.loadedLevelName == "Survival" ? eM.CreateBonus2Possibility : Camera.main.GetComponent<BossLevelBonusPoss>().CreateBonus2Possibility)) {
					CreateBonus2();
					// Scene1 and Survival keep the once-only flags on EnemyManager, other scenes
					// on BossLevelBonusPoss, which must then be on the main camera.
					if(Application.loadedLevelName == "Scene1" || Application.loadedLevelName == "Survival") {
						eM.CreateBonus2Possibility = false;
					}
					else {
						Camera.main.GetComponent<BossLevelBonusPoss>().CreateBonus2Possibility = false;
					}
				}
				else if(LevelManager.RndObject == LevelManager.BonusNumber3 && (Application.loadedLevelName == "Scene1" || Application.loadedLevelName == "Survival" ? eM.CreateBonus3Possibility : Camera.main.GetComponent<BossLevelBonusPoss>().CreateBonus3Possibility)) {
					CreateBonus3();
					if(Application.loadedLevelName == "Scene1" || Application.loadedLevelName == "Survival") {
						eM.CreateBonus3Possibility = false;
					}
					else {
						Camera.main.GetComponent<BossLevelBonusPoss>().CreateBonus3Possibility = false;
					}
				}
				else if(LevelManager.RndObject == LevelManager.BonusNumber4 && eM.CreateBonus4Possibility) {
					CreateBonus4();
					eM.CreateBonus4Possibility = false;
				}
				else if(LevelManager.RndObject == LevelManager.BonusNumber5 && eM.CreateBonus5Possibility) {
					CreateBonus5();
					eM.CreateBonus5Possibility = false;
				}
				SurvivalConstants.gameScore += SurvivalConstants.addScore;
				Destroy(this.gameObject);
			}
		}
		if(col.gameObject.tag == "Player") {
			if(col.transform.name != "Shield") {
				col.GetComponent<PlayerControl>().Damage();
				// The net score for touching the player without the shield is -2 * addScore + 1 *
				// addScore, so with addScore 10 the score drops by 10; a shield contact gives +10.
				SurvivalConstants.gameScore -= 2 * SurvivalConstants.addScore;
			}
			hitCount += 1;
			if(hitCount >= 1) {
				// Enemy Explosions Particle
				GameObject enemyExplos = Instantiate(explosionParticle, transform.position, Quaternion.identity) as GameObject;
				Destroy(enemyExplos,0.45f);
				AudioSource exploisonOfEnemyC = Instantiate(exploisonOfEnemy, transform.position, Quaternion.identity) as AudioSource;
				Destroy(exploisonOfEnemyC.gameObject,1.5f);
				SurvivalConstants.gameScore += 1 * SurvivalConstants.addScore;
				Destroy(this.gameObject);
			}
		}
	}
	void CreateBonus() {
		// Drops are placed at height 3 over the enemy's x and z, the same height that spawned
		// enemies use.
		Instantiate(Bonus, new Vector3(transform.position.x, 3f, transform.position.z), Quaternion.identity);
	}

	void CreateBonus2() {
		Instantiate(Bonus2, new Vector3(transform.position.x, 3f, transform.position.z), Quaternion.identity);
	}

	void CreateBonus3() {
		Instantiate(Bonus3, new Vector3(transform.position.x, 3f, transform.position.z), Quaternion.identity);
	}

	void CreateBonus4() {
		Instantiate(Bonus4, new Vector3(transform.position.x, 3f, transform.position.z), Quaternion.identity);
	}

	void CreateBonus5() {
		Instantiate(Bonus5, new Vector3(transform.position.x, 3f, transform.position.z), Quaternion.identity);
	}
}
