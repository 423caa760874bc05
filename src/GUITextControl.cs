/*
 * Positions and colours a score label once, then rewrites it every frame with the current game
 * score and the saved high score, in the language set by GameConstants.english.
 */
using UnityEngine;

public class GUITextControl : MonoBehaviour {

	void Start ()
	{
        guiText.pixelOffset = new Vector2(Screen.width / 4.0f, -Screen.height / 2.22f);
        guiText.material.color = Color.blue;

        // Small screens get size 20 and large ones 30; in-between sizes keep the label's existing
        // font size.
        if (Screen.height <= 320 && Screen.width <= 480)
            guiText.fontSize = 20;
        else if (Screen.height >= 480 && Screen.width >= 800)
            guiText.fontSize = 30;
	}
	
	void Update () {

        if (GameConstants.english)
            guiText.text = "Score  " + SurvivalConstants.gameScore +"\n Best   "+  PlayerPrefs.GetInt("HighScore");
        else
            guiText.text = "Puan   " + SurvivalConstants.gameScore + "\nRekor  " + PlayerPrefs.GetInt("HighScore");        
    }
}
