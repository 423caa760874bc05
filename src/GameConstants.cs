using UnityEngine;

/// <summary>
/// Static state shared across scenes; values last between level loads unless reset.
/// </summary>
public class GameConstants : MonoBehaviour {
	public static bool playerdead = false;

	public static bool boss1dead;
	public static bool boss2dead;

	public static bool muted = false;
	
	public static bool gameEnd = false;
	/// <summary>
	/// Language choice; HUDOptions reads turkish for menus but english for the level-complete
	/// title.
	/// </summary>
	public static bool turkish = false;
	public static bool english = false;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
