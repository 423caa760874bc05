/*
 * Sets up a level's backdrop: it clears the game-end flag, loads Background(levelCount - 1) as
 * this renderer's texture, and shows the LT(levelCount) title only in Scene1.
 */
using UnityEngine;

public class BackgroundControl : MonoBehaviour {
	public GUITexture levelTitle;

	// Use this for initialization
	void Start () {
		GameConstants.gameEnd = false;
		renderer.material.mainTexture = (Resources.Load("Background" + (LevelManager.levelCount - 1)) as Texture);
		levelTitle.pixelInset = new Rect(-Screen.width / 4f, -Screen.height / 10f, Screen.width / 1.92f, Screen.height / 5.33f);
		if(Application.loadedLevelName == "Scene1") {
			levelTitle.texture = (Resources.Load("LT" + LevelManager.levelCount) as Texture);
			Destroy(levelTitle.gameObject, 3);
		}
		else {
			DestroyImmediate(levelTitle.gameObject);
		}
	}
}
