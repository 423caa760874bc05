/*
 * Holds the campaign's difficulty and progress as static fields shared across scenes. It offers
 * one reset for a new campaign and one for a survival run, plus a PlayerPrefs save and load so the
 * main menu's continue button can resume from the last save.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public static int hitPoint;

    public static int backgroundID;

    /// <summary>
    /// ResetParameters sets levelCount and the other tuning fields back to these same starting
    /// values.
    /// </summary>
    public static int levelCount = 1;

    public static int enemyIndex = 4;

    public static int bonusPossibility = 10;

    public static float minTime = 6f; 

    public static float maxTime = 10f;

    public static float timeLimit = 90f;

    public static int spawners = 6;

    /// <summary>
    /// ProjectileManager compares RndObject with BonusNumber, BonusNumber2 and BonusNumber3 to
    /// decide which bonus a destroyed projectile drops.
    /// </summary>
    public static int BonusNumber = 3, BonusNumber2 = 2, BonusNumber3 = 1, BonusNumber4 = 4, BonusNumber5 = 5;

    public static int RndObject;

    public static int startedOnce;

    public static void ResetParameters()
    {
        levelCount = 1;
        hitPoint = 0;
        enemyIndex = 4;
        bonusPossibility = 10;
        minTime = 6f;
        maxTime = 10f;
        backgroundID = 0;
        timeLimit = 90f;
        spawners = 6;
    }  

    /// <summary>
    /// Unlike ResetParameters, this leaves levelCount, backgroundID and timeLimit as they are.
    /// </summary>
    public static void SurvivalResetParameters()
    {
        
        hitPoint = 0;
        enemyIndex = 4;
        bonusPossibility = 10;
        minTime = 6f;
        maxTime = 10f;
 
        spawners = 6;
    }

    /// <summary>
    /// Writes every field except RndObject, startedOnce and the bonus numbers, and LoadParameters
    /// reads back the same keys.
    /// </summary>
    public static void SaveParameters()
    {
        PlayerPrefs.SetInt("Level", levelCount);
        PlayerPrefs.SetInt("hp", hitPoint);
        PlayerPrefs.SetInt("index", enemyIndex);
        PlayerPrefs.SetInt("bonuspos", bonusPossibility);
        PlayerPrefs.SetFloat("minT", minTime);
        PlayerPrefs.SetFloat("maxT", maxTime);
        PlayerPrefs.SetInt("backID", backgroundID);
        PlayerPrefs.SetFloat("timeLimit", timeLimit);
        PlayerPrefs.SetInt("spawners", spawners);
    }

    /// <summary>
    /// GetInt and GetFloat return 0 for a missing key, so loading before any save sets levelCount,
    /// minTime and maxTime to zero.
    /// </summary>
    public static void LoadParameters()
    {
        levelCount = PlayerPrefs.GetInt("Level");
        hitPoint = PlayerPrefs.GetInt("hp");
        enemyIndex = PlayerPrefs.GetInt("index");
        bonusPossibility = PlayerPrefs.GetInt("bonuspos");
        minTime = PlayerPrefs.GetFloat("minT");
        maxTime = PlayerPrefs.GetFloat("maxT");
        backgroundID = PlayerPrefs.GetInt("backID");
        timeLimit = PlayerPrefs.GetFloat("timeLimit");
        spawners = PlayerPrefs.GetInt("spawners");
    }
}
