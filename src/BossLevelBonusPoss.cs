using UnityEngine;

/// <summary>
/// Holds the once-per-level flags for bonuses 2 and 3 on levels other than Scene1 and Survival.
/// </summary>
public class BossLevelBonusPoss : MonoBehaviour {

	public bool CreateBonus2Possibility;
	public bool CreateBonus3Possibility;
		
	// Use this for initialization
	void Start () {
		CreateBonus2Possibility = true;
		CreateBonus3Possibility = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
