/*
 * Draws a yellow bar along the bottom of the screen that fills with the time elapsed since
 * TimeManager.currentTime, out of LevelManager.timeLimit. It stops once gameEnd disables the
 * component.
 */
using UnityEngine;


public class TimeSlider : MonoBehaviour {

	public float sliderWidth;

    TimeManager tm;
    void Start ()
	{
        tm = Camera.main.GetComponent<TimeManager>();
	}
	
	void Update () {

        if (GameConstants.gameEnd)
            this.enabled = false;
    }
	
	void OnGUI()
	{
	    GUI.color = Color.yellow;

        GUI.HorizontalScrollbar(new Rect(0, Screen.height - Screen.height / 22, Screen.width, Screen.height / 15), 0, (Time.time - tm.currentTime), 0, LevelManager.timeLimit);
	}
}
