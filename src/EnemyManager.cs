/*
 * Spawns waves of enemies at spawn points, and holds the per-scene enemy speed and the once-only
 * bonus flags that Enemy reads and clears.
 */
using UnityEngine;
using System.Collections;

public class EnemyManager : MonoBehaviour {
	// Enemy characteristics add
	public GameObject[] enemies;
	public Transform[] enemyPointsArray = new Transform[16];
	public Transform enemyPointsParent;

	public bool CreateBonus2Possibility;
	public bool CreateBonus3Possibility;
	public bool CreateBonus4Possibility;
	public bool CreateBonus5Possibility;

	public float enemySpeed;
	
	// Use this for initialization
	void Start () {
		CreateBonus2Possibility = true;
		CreateBonus3Possibility = true;
		CreateBonus4Possibility = true;
		CreateBonus5Possibility = true;
		enemySpeed = 4.2f;
	}
	
	// Update is called once per frame
	void Update () {
		// Each frame starts a new coroutine, and each one spawns a wave after LevelManager.minTime
		// seconds.
		StartCoroutine("enemySpawnTime", LevelManager.minTime);
	}

	IEnumerator enemySpawnTime(float time) {
		yield return new WaitForSeconds(time);
		CreateEnemy();
		StopCoroutine("enemySpawnTime");
	}

	public void CreateEnemy() {
		int rndObject;
		// One prefab is picked per wave from enemies[0] to enemies[enemyIndex - 1], so enemyIndex
		// must not exceed the array length, and spawners must not exceed the number of spawn
		// points.
		rndObject = Random.Range(0, LevelManager.enemyIndex);
		for(int i = 0; i < LevelManager.spawners; i++) {
			if(GameConstants.playerdead != true) {
				GameObject enemyClone = Instantiate(enemies[rndObject], new Vector3(enemyPointsArray[i].transform.position.x, 3f, enemyPointsArray[i].transform.position.z), enemies[rndObject].transform.rotation) as GameObject;
				enemyClone.transform.name = enemies[rndObject].transform.name;
			}
		}
	}
}
