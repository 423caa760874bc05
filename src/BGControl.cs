/*
 * Picks one of twenty background textures at random when the object starts.
 */
using UnityEngine;

public class BGControl : MonoBehaviour {

	void Start ()
	{
        int id = Random.Range(1, 21);

        transform.renderer.material.mainTexture = Resources.Load("Background" + id) as Texture;
	}
	
	void Update () {

    }
}
