/*
 * Runs the main menu. Start lays out the menu textures as fractions of the screen size and picks
 * the mute icon from GameConstants.muted. Update maps a click on a named texture to an action. The
 * start button resets and saves the level state before loading the game scene. Continue loads the
 * saved state only after a start has been recorded. Mute toggles the global audio pause and keeps
 * GameConstants.muted and the icon in step with it.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour 
{
	public GUITexture backGround,startBttn,continueBttn,logo,quitBttn,survival,rate,developer,gameTitle,mute;
    private GUILayer mmTheme;
    public Texture2D muted, unMuted;
    public AudioSource menuButtonSound;

    // Use this for initialization
    void Start () 
	{
        mmTheme = Camera.main.GetComponent<GUILayer>();
        // Each inset is derived from Screen.width and Screen.height so the layout scales with
        // resolution; on a 1280-pixel-wide screen the start button is 1280 / 2.61, about 490
        // pixels wide.
        backGround.pixelInset = new Rect(-Screen.width / 1.71f, -Screen.height / 1, Screen.width / 0.5f,Screen.height / 0.5f);
        gameTitle.pixelInset = new Rect(-Screen.width / 2.54f, Screen.height / 3.71f, Screen.width / 1.25f, Screen.height / 5.47f);
        startBttn.pixelInset = new Rect(-Screen.width / 2.13f, -Screen.height / 16f, Screen.width / 2.61f, Screen.height / 8f);
        continueBttn.pixelInset = new Rect(Screen.width / 10.66f, -Screen.height / 16f, Screen.width / 2.61f, Screen.height / 8f);
        logo.pixelInset = new Rect(-Screen.width / 8.37f, -Screen.height / 3.38f, Screen.width / 4f, Screen.height / 2.66f);
        quitBttn.pixelInset = new Rect(Screen.width / 16f, -Screen.height / 4.57f, Screen.width / 2.61f, Screen.height / 8f);
        survival.pixelInset = new Rect(-Screen.width / 2.28f, -Screen.height / 4.57f, Screen.width / 2.61f, Screen.height / 8f); 
        mute.pixelInset = new Rect(Screen.width / 2.64f, -Screen.height / 1.96f, Screen.width / 8, Screen.height / 5.33f);
        rate.pixelInset = new Rect(-Screen.width / 2.46f, -Screen.height / 2.66f, Screen.width / 2.61f, Screen.height / 8f);
        developer.pixelInset = new Rect(Screen.width / 32, -Screen.height / 2.66f, Screen.width / 2.61f, Screen.height / 8f);

        // The icon is chosen on entry so it reflects a mute that was set before this scene loaded.
        if (GameConstants.muted)
        {
            mute.texture = muted;
        }

        else
        {
            mute.texture = unMuted;
        }
	}
	
	// Update is called once per frame
	void Update () 
	{
        // Assigned every frame so the device screen does not dim while the menu is shown.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        if (Input.GetButtonDown("Fire1") && mmTheme.HitTest(Input.mousePosition) != null)  
        {
            if (mmTheme.HitTest(Input.mousePosition).name == "start")
            {
                // Storing 1 under startedOnce is what later enables continue. ResetParameters
                // followed by SaveParameters then overwrites any earlier saved progress before the
                // game scene loads.
                LevelManager.startedOnce = 1;
                PlayerPrefs.SetInt("startedOnce", LevelManager.startedOnce);
                LevelManager.ResetParameters();
                LevelManager.SaveParameters();
                Application.LoadLevel("Scene1");
                
            }

            // The second argument of GetInt is used only when the key is absent. Continue
            // therefore works once a start has stored 1, or when the in-memory startedOnce is
            // already 1.
            if (mmTheme.HitTest(Input.mousePosition).name == "continue" && PlayerPrefs.GetInt("startedOnce",LevelManager.startedOnce)==1)
            {
                LevelManager.LoadParameters();
                Application.LoadLevel("Scene1");
            }

            if (mmTheme.HitTest(Input.mousePosition).name == "rate")
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.exampledev.oyun");
            }

            if (mmTheme.HitTest(Input.mousePosition).name == "developer")
            {
                Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleDev");
            }


             if (mmTheme.HitTest(Input.mousePosition).name == "quit")
             {
                 Application.Quit();

             }

            // Survival resets only the survival subset of LevelManager, leaving the campaign level
            // count alone.
            if (mmTheme.HitTest(Input.mousePosition).name == "survival")
            {
                Application.LoadLevel("Survival");
                LevelManager.SurvivalResetParameters();
            }

            if (mmTheme.HitTest(Input.mousePosition).name == "mute")
            {
                // Pausing the AudioListener silences all audio. The result is copied into
                // GameConstants.muted so other scenes and the icon below can follow it.
                AudioListener.pause = !AudioListener.pause;
                GameConstants.muted = AudioListener.pause;

                if (GameConstants.muted)
                {
                    mute.texture = muted;
                }

                else
                {
                    mute.texture = unMuted;
                }
            }

        }

	}
}
