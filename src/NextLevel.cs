/*
 * Shows the between-levels screen. Start saves the current level state, sizes the panel and
 * buttons to the screen, and enables the button textures for the chosen language. Update sends a
 * click either to the main menu for that language or back into the game scene.
 */
using UnityEngine;

public class NextLevel : MonoBehaviour 
{
    public GUITexture backGround,mmButton,amButton,nlButton,deButton,grey;
    private GUILayer nlTheme;


	void Start () 
    {
        // Saving on entry lets continue on the main menu resume from this point.
        LevelManager.SaveParameters();
        nlTheme = Camera.main.GetComponent<GUILayer>();
        backGround.pixelInset = new Rect(-Screen.width / 1.44f, -Screen.height / 1.02f, Screen.width*2, Screen.height*2);
        mmButton.pixelInset = new Rect(-Screen.width / 3.42f, -Screen.height / 5.33f, Screen.width / 3.42f, Screen.height / 2.66f);
        // Each pair of buttons in the two languages shares one rectangle, and only the pair for
        // the current language is enabled below.
        amButton.pixelInset = new Rect(-Screen.width / 3.42f, -Screen.height / 5.33f, Screen.width / 3.42f, Screen.height / 2.66f);
        nlButton.pixelInset = new Rect(Screen.width / 78.68f, -Screen.height / 5.33f, Screen.width / 3.42f, Screen.height / 2.66f);
        deButton.pixelInset = new Rect(Screen.width / 78.68f, -Screen.height / 5.33f, Screen.width / 3.42f, Screen.height / 2.66f);
        grey.pixelInset = new Rect(-Screen.width / 2.66f, -Screen.height / 3.72f, Screen.width/1.3f, Screen.height/1.83f);

        if (GameConstants.english)
        {
            // GameObject.Find matches by object name, so these names must match the scene objects
            // and the names tested in Update.
            GameObject.Find("mainmenubutton").guiTexture.enabled = true;
            GameObject.Find("nextlevelbutton").guiTexture.enabled = true;
        }

        else
        {
            // Any state other than GameConstants.english lands here and shows the Turkish
            // textures.
            GameObject.Find("anamenu").guiTexture.enabled = true;
            GameObject.Find("yenilevel").guiTexture.enabled = true;
        
        }
	}
	
	void Update () 
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        if (Input.GetButtonDown("Fire1") && nlTheme.HitTest(Input.mousePosition) != null)  
        {
            if (nlTheme.HitTest(Input.mousePosition).name == "mainmenubutton")
            {
                Application.LoadLevel("mainmenu_en");
            }

            if (nlTheme.HitTest(Input.mousePosition).name == "anamenu")
            {
                Application.LoadLevel("mainmenu_tr");
            }

            if (nlTheme.HitTest(Input.mousePosition).name == "nextlevelbutton")
            {
                // Both next-level buttons reload Scene1, which then plays using the LevelManager
                // statics as they currently stand.
                Application.LoadLevel("Scene1");
            }

            if (nlTheme.HitTest(Input.mousePosition).name == "yenilevel")
            {
                Application.LoadLevel("Scene1");
            }
        }
	}
}
