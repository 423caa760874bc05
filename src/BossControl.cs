/*
 * Drives a boss that turns toward the player and flies at them, dies after 50 bullet hits, and
 * damages the player after a delay while touching them. On death it sets boss1dead or boss2dead
 * according to its tag, and HUDOptions reads both flags to detect a win.
 */
using UnityEngine;
using System.Collections;

public class BossControl : MonoBehaviour {
	private float bossTouchDamageTime = 1.5f;
	public GameObject bossExplosionParticle;
	private int bossHealth = 0;
	private Transform player;

	public AudioSource diesOfBoss;

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("Player").transform;
		GameConstants.boss1dead = false;
		GameConstants.boss2dead = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(player != null) {
			// A Lerp factor of deltaTime * 1.19 turns the boss only part of the way each frame, so
			// it curves toward the player rather than snapping to face them.
			this.transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.LookRotation(player.transform.position - transform.position),Time.deltaTime * 1.19f);
			this.transform.position += this.transform.TransformDirection(Vector3.forward) * Time.deltaTime * 3.75f; 
		}
	}

	void OnTriggerEnter(Collider col) {
		if(col.gameObject.tag == "bullet") {
			Destroy(col.gameObject);
			bossHealth += 1;
			if(bossHealth >= 50) {
				if(transform.gameObject.tag == "boss") {
					GameConstants.boss1dead = true;
					Destroy(this.gameObject);
				}
				if(transform.gameObject.tag == "boss2") {
					GameConstants.boss2dead = true;
					Destroy(this.gameObject);
				}
				GameObject bossExplos = Instantiate(bossExplosionParticle, col.transform.position, Quaternion.identity) as GameObject;
				Destroy(bossExplos,3);
				AudioSource diesOfBossC = Instantiate(diesOfBoss, transform.position, Quaternion.identity) as AudioSource;
				Destroy(diesOfBossC.gameObject,3.5f);
			}
		}
	}
	void OnTriggerStay(Collider col) {
		if(col.transform.tag == "Player" && col.transform.name != "Shield") {
			// This runs on every physics step of contact, and each call starts its own coroutine,
			// so each step of contact gives one Damage call 1.5 seconds later.
			StartCoroutine("bossTouchDamage", bossTouchDamageTime);
		}
	}
	
	IEnumerator bossTouchDamage(float time) {
		yield return new WaitForSeconds(time);
		player.GetComponent<PlayerControl>().Damage();
		StopCoroutine("bossTouchDamage");
	}
}
