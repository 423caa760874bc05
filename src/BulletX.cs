/*
 * Fires the bullet prefab forward from this transform while Fire1 is held, at most once per
 * fireRate seconds, and plays a short firing sound with each shot.
 */
using UnityEngine;

public class BulletX : MonoBehaviour {

	public Rigidbody bullet;
	private float speed = 40;	
	public float fireRate;
	private float nextFire;
	public AudioSource bulletSound;

	// Use this for initialization
	void Start () {
		// This overrides any value set in the inspector; 0.15 seconds allows about six or seven
		// shots per second.
		fireRate = 0.15f;
	}
	
	// Update is called once per frame
	void Update () {
		if (GameConstants.gameEnd && Application.loadedLevelName != "Survival")
			enabled = false;

		if(Input.GetButton("Fire1") && Time.time > nextFire) {
			nextFire = Time.time + fireRate; 
			Rigidbody rocketClone = Instantiate(bullet, transform.position, transform.rotation) as Rigidbody;
			rocketClone.velocity = transform.TransformDirection(new Vector3(0, 0, speed));
			rocketClone.transform.name = bullet.transform.name;
			AudioSource bulletSoundC = Instantiate(bulletSound, transform.position, Quaternion.identity) as AudioSource;
			Destroy(bulletSoundC.gameObject,0.2f);
		}
	}
}
