/*
 * Runs the in-game HUD: it lays out textures relative to screen size, keeps ten heart icons in
 * step with LevelManager.hitPoint, and handles the pause menu through GUILayer hit tests on the
 * main camera. It also ends the level, sending the player to the Turkish or English main menu 4
 * seconds after death, or 5 seconds after both bosses die, with a completion title shown after 2.5
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class HUDOptions : MonoBehaviour {
	public GUITexture heartGUI;
	public GUITexture fasterfireGUI;
	public GUITexture shieldGUI;
	public GUITexture stopEnemiesGUI;
	public GUITexture allBomb;

	public GUITexture pauseGUI;
	public GUITexture youWin;
	public GUITexture youLose;

	public GUITexture kazandin;
	public GUITexture kaybettin;

	public GUITexture ana;
	public GUITexture devam;
	public GUITexture main;
	public GUITexture resume;

	public GUITexture grey;

	private GUILayer s1Theme;

	/// <summary>
	/// Start fills this with ten clones of heartGUI; heartGUI itself is left as it is.
	/// </summary>
	private GUITexture[] hearts = new GUITexture[10];

	private float waitAfterDeathTime = 4f; 
	private float waitAfterBossDeathTime = 5f;
	private float titleWaitTime = 2.5f;

	public AudioSource advanceNextLevel;
	private AudioSource cloneadvanceNextLevel;
	// Use this for initialization
	void Start () {
		s1Theme = Camera.main.GetComponent<GUILayer>();
		// Heart HUD pixel inset
		float heartSize = Screen.width / 30;
		// heartSize comes from integer division, so a width of 1000 gives 33. Heart i sits at x
		// offset width/2 - heartSize * (10 - i), so at width 1000 heart 0 starts at 500 - 330 =
		// 170 and heart 9 starts at 467, ending at the right half-width.
		for(int i = 0; i < hearts.Length; i++) {
			GUITexture heartX = Instantiate(heartGUI, heartGUI.transform.position, heartGUI.transform.rotation) as GUITexture;
			heartX.pixelInset = new Rect((Screen.width / 2 -  heartSize * (hearts.Length - i)),Screen.height / 2 - heartSize, heartSize, heartSize);
			hearts[i] = heartX;
		}
		// Hud Parameters pixel inset
		float hudSize = Screen.width / 15;
		// The four power-up icons form a row from the bottom left, each shifted one hudSize to the
		// right of the one before; hudSize is also the integer result of width / 15.
		shieldGUI.pixelInset = new Rect((-Screen.width / 2 + (Screen.width / 70)),(-Screen.height / 2) + (Screen.height / 21), hudSize,  hudSize);
		fasterfireGUI.pixelInset = new Rect(shieldGUI.pixelInset.x + hudSize,(-Screen.height / 2) + (Screen.height / 21), hudSize,  hudSize);
		stopEnemiesGUI.pixelInset = new Rect(fasterfireGUI.pixelInset.x + hudSize,(-Screen.height / 2) + (Screen.height / 21), hudSize,  hudSize);
		allBomb.pixelInset = new Rect(stopEnemiesGUI.pixelInset.x + hudSize,(-Screen.height / 2) + (Screen.height / 21), hudSize,  hudSize);

		// Pause HUD pixel inset
		pauseGUI.pixelInset = new Rect(-Screen.width / 2f, Screen.height / 2.66f, Screen.width / 12f, Screen.height / 8f);
		// Lose - Win pixel inset
		youWin.pixelInset = new Rect(-Screen.width / 2.84f, -Screen.height / 16f, Screen.width / 1.4f, Screen.height / 8.26f);
		kazandin.pixelInset = new Rect(-Screen.width / 2.84f, -Screen.height / 16f, Screen.width / 1.4f, Screen.height / 8.26f);
		youLose.pixelInset = new Rect(-Screen.width / 3, -Screen.height / 16f, Screen.width / 1.4f, Screen.height / 8.26f);
		kaybettin.pixelInset = new Rect(-Screen.width / 3, -Screen.height / 16f, Screen.width / 1.4f, Screen.height / 8.26f);
		grey.pixelInset = new Rect(-Screen.width / 4.66f, -Screen.height / 6.4f, Screen.width / 2.33f, Screen.height / 3.01f);
		ana.pixelInset = new Rect(-Screen.width / 5.45f, -Screen.height / 13.85f, Screen.width / 5.51f, Screen.height / 6.15f);
		main.pixelInset = new Rect(-Screen.width / 5.45f, -Screen.height / 13.85f, Screen.width / 5.51f, Screen.height / 6.15f);
		devam.pixelInset = new Rect(-Screen.width / 436.36f, -Screen.height / 13.85f, Screen.width / 5.51f, Screen.height / 6.15f);
		resume.pixelInset = new Rect(-Screen.width / 436.36f, -Screen.height / 13.85f, Screen.width / 5.51f, Screen.height / 6.15f);
	}
	
	// Update is called once per frame
	void Update () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		if(Input.GetButtonDown("Fire1")) {
			// HitTest returns the GUI element under the pointer, or null when there is none, so
			// each name check below acts only on the texture that was clicked.
			if(s1Theme.HitTest(Input.mousePosition) != null) {
				if(s1Theme.HitTest(Input.mousePosition).name == "pause") {
					// GameObject.Find only returns active objects, so these menu objects stay
					// active and only their GUITexture is switched on or off.
					GameObject.Find("pause").guiTexture.enabled = false;
					if(GameConstants.turkish) {
						GameObject.Find("ANAMENU").guiTexture.enabled = true;
						GameObject.Find("DEVAM").guiTexture.enabled = true;
						GameObject.Find("GREY").guiTexture.enabled = true;
					}
					else {
						GameObject.Find("PLAY").guiTexture.enabled = true;
						GameObject.Find("QUIT").guiTexture.enabled = true;
						GameObject.Find("GREY").guiTexture.enabled = true;
					}
					// Only an exact 0 or 1 is toggled, and any other time scale is left unchanged.
					// Audio is paused and resumed along with it unless muted.
					if(Time.timeScale == 1) {
						Time.timeScale = 0;
					}
					else if(Time.timeScale == 0) {
						Time.timeScale = 1;
					}
					if(!GameConstants.muted) {
						AudioListener.pause = !AudioListener.pause;
					}
				}
				if(s1Theme.HitTest(Input.mousePosition).name == "ANAMENU") {
					// Leaving from the pause menu undoes the pause.
					Time.timeScale = 1;
					// Leaving the menu restores normal time and sets the listener pause to the
					// mute flag, since loading a level does not reset either setting.
					AudioListener.pause = GameConstants.muted;
					Application.LoadLevel("mainmenu_tr");
				}
				if(s1Theme.HitTest(Input.mousePosition).name == "QUIT") {
					Time.timeScale = 1;
					AudioListener.pause = GameConstants.muted;
					Application.LoadLevel("mainmenu_en");
				}
				if(s1Theme.HitTest(Input.mousePosition).name == "DEVAM") {
					GameObject.Find("ANAMENU").guiTexture.enabled = false;
					GameObject.Find("DEVAM").guiTexture.enabled = false;
					GameObject.Find("GREY").guiTexture.enabled = false;
					GameObject.Find("pause").guiTexture.enabled = true;
					if(Time.timeScale == 1) {
						Time.timeScale = 0;
					}
					else if(Time.timeScale == 0) {
						Time.timeScale = 1;
					}
					if(!GameConstants.muted) {
						AudioListener.pause = !AudioListener.pause;
					}
				}
				if(s1Theme.HitTest(Input.mousePosition).name == "PLAY") {
					GameObject.Find("GREY").guiTexture.enabled = false;
					GameObject.Find("PLAY").guiTexture.enabled = false;
					GameObject.Find("QUIT").guiTexture.enabled = false;
					GameObject.Find("pause").guiTexture.enabled = true;
					if(Time.timeScale == 1) {
						Time.timeScale = 0;
					}
					else if(Time.timeScale == 0) {
						Time.timeScale = 1;
					}
					if(!GameConstants.muted) {
						AudioListener.pause = !AudioListener.pause;
					}
				}
			}
		}
		for(int i = 0; i < hearts.Length; i++) {
			// Heart i is hidden while i < hitPoint: with hitPoint 3, hearts 0 to 2 are hidden and
			// hearts 3 to 9 stay visible.
			if(i < LevelManager.hitPoint) {
				hearts[i].enabled = false;
			}
			else {
				hearts[i].enabled = true;
			}
		}
		if(GameConstants.playerdead) {
			// This runs every frame while the flag is set, so several coroutines wait at once, and
			// the first to finish loads the menu.
			StartCoroutine("waitAfterDeath", waitAfterDeathTime);
		}
		// Winning needs both boss flags; BossControl clears them both in Start, and the win itself
		// clears them before the menu.
		if(GameConstants.boss1dead && GameConstants.boss2dead && !GameConstants.playerdead) {
			StartCoroutine("waitBeforeTitle", titleWaitTime);
			// The null check keeps one sound clone alive at a time, even though this block runs
			// every frame.
			if(cloneadvanceNextLevel == null) {
				cloneadvanceNextLevel = Instantiate(advanceNextLevel, transform.position, Quaternion.identity) as AudioSource;
				cloneadvanceNextLevel.loop = false;
				Destroy(cloneadvanceNextLevel.gameObject,3.5f);
			}
			StartCoroutine("waitAfterBossDeath", waitAfterBossDeathTime);
		}
	}

	/// <summary>
	/// Loads the menu that matches the language flag; English is the default when turkish is false.
	/// </summary>
	IEnumerator waitAfterDeath(float time) {
		yield return new WaitForSeconds(time);
		if(GameConstants.turkish) {
			Application.LoadLevel("mainmenu_tr");
		}
		else {
			Application.LoadLevel("mainmenu_en");
		}
	}
	IEnumerator waitAfterBossDeath(float time) {
		yield return new WaitForSeconds(time);
		// Resets the level state and the boss flags before going back to the menu, but only on a win.
		LevelManager.ResetParameters();
		GameConstants.boss1dead = GameConstants.boss2dead = false;
		if(GameConstants.turkish) {
			Application.LoadLevel("mainmenu_tr");
		}
		else {
			Application.LoadLevel("mainmenu_en");
		}
	}
	IEnumerator waitBeforeTitle(float time) {
		yield return new WaitForSeconds(time);
		// Picks the English completion title only when english is set; otherwise the Turkish one
		// is shown.
		if(GameConstants.english) {
			GameObject.Find("completedArea").guiTexture.enabled = true;
		}
		else {
			GameObject.Find("tamamladin").guiTexture.enabled = true;
		}
		StopCoroutine("waitBeforeTitle");
	}
}
