/*
 * Shows a language picker. Start sizes the background and two flag textures relative to the
 * screen, and Update, on a click over the camera's GUI layer, records the chosen language in
 * GameConstants and loads the main menu scene for that language.
 */
using UnityEngine;

public class LanguageControl : MonoBehaviour
{
    public GUITexture background;
    public GUITexture turkish;
    public GUITexture english;
    private GUILayer langTheme;

	void Start ()
    {
        // HitTest on this GUILayer finds only GUI elements drawn by the main camera.
        langTheme = Camera.main.GetComponent<GUILayer>();
        background.pixelInset = new Rect(-Screen.width / 1.71f, -Screen.height / 1, Screen.width / 0.5f, Screen.height / 0.5f);
        turkish.pixelInset = new Rect(-Screen.width / 4.06f, -Screen.height / 6.66f, Screen.width / 4.8f, Screen.height / 3.2f);
        english.pixelInset = new Rect(Screen.width / 21.81f, -Screen.height / 6.66f, Screen.width / 4.8f, Screen.height / 3.2f);
	}
	
	void Update ()
    {
        // HitTest returns the element under the pointer or null, so the null check guards the name
        // comparisons below.
        if (Input.GetButtonDown("Fire1") && langTheme.HitTest(Input.mousePosition) != null)
        {
            if (langTheme.HitTest(Input.mousePosition).name == "turkish")
            {
                GameConstants.turkish = true;
                Application.LoadLevel("mainmenu_tr");
            }

            if (langTheme.HitTest(Input.mousePosition).name == "english")
            {
                GameConstants.english = true;
                Application.LoadLevel("mainmenu_en");
            }
        }
	}
}
