using UnityEngine;

public class HighScoreControl : MonoBehaviour {

    public GUITexture back;

    GUILayer  svTheme;
    
    void Start()
    {
        svTheme = Camera.main.GetComponent<GUILayer>();

        back.pixelInset = new Rect(Screen.width / 4.37f, -Screen.height / 2.03f, Screen.width / 3.72f, Screen.height / 5.49f);
    }
    
    /// <summary>
    /// Saves only a strictly higher score; an equal score writes nothing.
    /// </summary>
    public void  CalculateHighScore()
    {
       if (SurvivalConstants.gameScore > PlayerPrefs.GetInt("HighScore"))
           PlayerPrefs.SetInt("HighScore", SurvivalConstants.gameScore);
    }
}
