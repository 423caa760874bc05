/*
 * Places a back button that loads the main menu for the chosen language when it is clicked.
 * CalculateHighScore keeps the best game score in PlayerPrefs.
 */
using UnityEngine;

public class HighScoreControl : MonoBehaviour {

    public GUITexture back;

    GUILayer  svTheme;
    
    void Start()
    {
        svTheme = Camera.main.GetComponent<GUILayer>();

        back.pixelInset = new Rect(Screen.width / 4.37f, -Screen.height / 2.03f, Screen.width / 3.72f, Screen.height / 5.49f);
    }

    void Update()
    {
        // The back button returns to the menu of the chosen language.
        if (Input.GetButtonDown("Fire1") && svTheme.HitTest(Input.mousePosition) != null && svTheme.HitTest(Input.mousePosition).name == "back")
        {
            // Whenever turkish is false, the English menu loads.
            if (GameConstants.turkish)
                Application.LoadLevel("mainmenu_tr");
            else
                Application.LoadLevel("mainmenu_en");
        }
    }
    
    public void  CalculateHighScore()
    {
       // GetInt returns 0 when no high score is stored yet, so the first positive score is saved.
       if (SurvivalConstants.gameScore > PlayerPrefs.GetInt("HighScore"))
           PlayerPrefs.SetInt("HighScore", SurvivalConstants.gameScore);
    }
}
