using UnityEngine;

public class BulletManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Destroys bullets that leave the play area; the z limits are not symmetric.
		if(transform.position.x < -33 || transform.position.x > 33 || transform.position.z < -17.50f || transform.position.z > 17.75f) {
			Destroy(this.gameObject);
		}
	}
}
