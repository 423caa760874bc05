/*
 * Drives the whole game through Host.Do, one typed command at a time (a tap or a hold at a screen
 * point, or a wait in seconds). Each test checks the screen text a command returns, together with
 * the static values the scripts leave in LevelManager, GameConstants and PlayerPrefs. The
 * constructor puts that shared state back and points PlayerPrefs at an emptied temporary file
 * before Host.Begin, so no test sees another's progress or saves. Saved writes a game into the
 * preferences as an earlier run would, and Until advances in small waits until a condition holds,
 * failing the test otherwise.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game as the start does: its scenes, its frame loop and typed input.
public class GameTests
{
    /// <summary>
    /// Points are pixels on the 800 x 480 screen in the frame At uses, and one point can be
    /// different buttons on different screens: English's point also leads on from the post-level
    /// menu. Fire ends in a space so a test appends the seconds to hold, as in Fire + "0.5".
    /// </summary>
    const string English = "tap 520 240", Turkish = "tap 280 240", NewGame = "tap 150 240", Continue = "tap 600 240",
        Survival = "tap 150 165", Pause = "tap 30 450", Left = "tap 320 240", Right = "tap 470 240", Fire = "hold 400 240 ";
    /// <summary>
    /// One file for all tests; the constructor deletes it, so each test starts with no saved game.
    /// </summary>
    static readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");

    public GameTests()
    {
        // Delete before setting the path: the setter drops the cached values, so the next read
        // finds no file and starts from an empty set.
        File.Delete(prefs);
        PlayerPrefs.path = prefs;
        GameConstants.playerdead = GameConstants.boss1dead = GameConstants.boss2dead = GameConstants.muted = GameConstants.gameEnd = GameConstants.turkish = GameConstants.english = false;
        LevelManager.ResetParameters();
        LevelManager.startedOnce = 0;
        // Put back the bonus numbers that tests lower to 0 to choose which drop appears.
        LevelManager.BonusNumber = 3; LevelManager.BonusNumber2 = 2; LevelManager.BonusNumber3 = 1; LevelManager.BonusNumber4 = 4; LevelManager.BonusNumber5 = 5;
        // A test can end with time paused or the run quit, so both are reset before the game
        // starts again.
        Time.time = 0;
        Time.timeScale = 1;
        AudioListener.pause = Engine.quit = false;
        // Starts the game only after all state is reset, so its first scene reads these values.
        Host.Begin();
    }

    static string Do(params string[] commands)
    {
        string screen = "";
        // Commands run in order and only the last one's screen is returned, or an empty string for
        // none.
        foreach (string command in commands) screen = Host.Do(command);
        return screen;
    }

    /// <summary>
    /// Looked up by tag on each use, so it is null once the player object is gone.
    /// </summary>
    static GameObject Player { get { return GameObject.FindWithTag("Player"); } }
    static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }
    static bool Shown(string name) { return GameObject.Find(name).guiTexture.enabled; }
    static EnemyManager Manager { get { return Camera.main.GetComponent<EnemyManager>(); } }

    // Where an object shows on the 800 x 480 screen.
    static string At(Vector3 p) { return FormattableString.Invariant($"{400 + p.x * 40 / 3} {240 + p.z * 40 / 3}"); }

    // A game saved by an earlier run, for continue to load.
    static void Saved(int level, float timeLimit, int spawners, float minTime = 6, int hp = 0)
    {
        // The values go out through SaveParameters and are then cleared by ResetParameters, so
        // Continue has to load them back from the preferences; startedOnce is what lets Continue
        // leave the menu.
        LevelManager.levelCount = level; LevelManager.timeLimit = timeLimit; LevelManager.spawners = spawners; LevelManager.minTime = minTime; LevelManager.hitPoint = hp;
        LevelManager.SaveParameters();
        PlayerPrefs.SetInt("startedOnce", 1);
        LevelManager.ResetParameters();
    }

    static string Until(Func<bool> done, float seconds)
    {
        string screen = "";
        // Waits 0.02 s at a time while done is false, for at most seconds / Engine.step tries;
        // returns the last wait's screen, empty when done held at once.
        for (int i = 0; i < seconds / Engine.step && !done(); i++) screen = Host.Do("wait 0.02");
        Assert.True(done());
        return screen;
    }

    // Level 20 ends at once, then the Boss level loads.
    static void ToBoss(int spawners, float minTime = 6)
    {
        // A 0.1 s limit ends level 20 almost at once; spawners and minTime are saved with it and
        // carried into the Boss level.
        Saved(20, 0.1f, spawners, minTime);
        Do(English, Continue);
        Until(() => Application.loadedLevelName == "Boss", 5);
    }

    [Fact]
    public void LanguageChoiceOpensItsMenu()
    {
        Assert.Contains("== mainmenu_en", Do(English));
        Assert.True(GameConstants.english && !GameConstants.turkish);
    }

    [Fact]
    public void NewGameSavesLevelOneAndStartsIt()
    {
        // Set first so the assert proves New Game resets the level instead of keeping the current
        // one.
        LevelManager.levelCount = 7;
        Assert.Contains("== Scene1", Do(English, NewGame));
        Assert.Equal(1, LevelManager.levelCount);
        Assert.Equal(1, PlayerPrefs.GetInt("startedOnce"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void ContinueOnlyAfterAStartAndAtTheSavedLevel()
    {
        // With the preferences file deleted, startedOnce reads as 0 and Continue stays on the
        // menu.
        Assert.Contains("== mainmenu_en", Do(English, Continue));
        Saved(7, 90, 6, 5.5f);
        // Setting the path again drops the cached values, so Continue reads the save back from the
        // file as a new run would.
        PlayerPrefs.path = prefs;
        string screen = Do(Continue);
        Assert.Contains("== Scene1", screen);
        // Level 7 shows Background6, as level 1 shows Background0.
        Assert.Contains("seen Background6", screen);
        Assert.Equal(7, LevelManager.levelCount);
        Assert.Equal(5.5f, LevelManager.minTime);
    }

    [Fact]
    public void RateAndDeveloperOpenTheirAddresses()
    {
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.exampledev.oyun", Do(English, "tap 150 90"));
        Assert.Contains("open https://play.google.com/store/apps/developer?id=ExampleDev", Do("tap 600 90"));
    }

    [Fact]
    public void MuteSilencesTheGameAndTheMenuShowsItAgain()
    {
        Assert.Contains("gui mute [703,-5 100x90] muted", Do(English, "tap 750 40"));
        // A muted game records no sound event even while firing.
        Assert.DoesNotContain("sound", Do(NewGame, Fire + "0.5"));
        // Pause then Left goes back to the main menu, which must still show the mute button as
        // muted.
        Assert.Contains("gui mute [703,-5 100x90] muted", Do(Pause, Left));
        Assert.True(AudioListener.pause);
        Assert.Contains("unMuted", Do("tap 750 40"));
        Assert.False(AudioListener.pause || GameConstants.muted);
    }

    [Fact]
    public void QuitEndsTheRun()
    {
        Assert.EndsWith("the game has quit", Do(English, "tap 600 165"));
    }

    [Fact]
    public void SurvivalStartsWithCombatValuesReset()
    {
        LevelManager.hitPoint = 4;
        LevelManager.spawners = 9;
        Assert.Contains("== Survival", Do(English, Survival));
        Assert.Equal(0, LevelManager.hitPoint);
        Assert.Equal(6, LevelManager.spawners);
    }

    [Fact]
    public void HoldingFireSteersTheShipToThePoint()
    {
        // 533.33 240 is the point At gives for x 10, z 0: 400 + 10 × 40 / 3 = 533.33, and z 0 maps
        // to 240.
        Do(English, NewGame, "hold 533.33 240 2");
        Vector3 at = Player.transform.position;
        Assert.InRange(Vector3.Distance(at, new Vector3(10, 3, 0)), 0, 1.25f);
        // Holding on the point the ship already reached moves it no further, to the exact float.
        Do("hold 533.33 240 1");
        Assert.Equal(at, Player.transform.position);
    }

    [Fact]
    public void BulletsFlyAlongTheFacingAndGoOffTheField()
    {
        Do(English, NewGame);
        Assert.Contains("sound bulletSound x7", Do(Fire + "1"));
        Assert.All(GameObject.FindGameObjectsWithTag("bullet"), b => Assert.Equal(new Vector3(0, 0, 40), b.GetComponent<Rigidbody>().velocity));
        Do("wait 0.5");
        // By 0.5 s every bullet, at 40 units a second, has left the field and is gone.
        Assert.Equal(0, Count("bullet"));
    }

    [Fact]
    public void EnemiesSpawnAtEveryPointDieOnABulletAndCostAHeart()
    {
        // By 6.1 s an enemy stands at each of six spawn points.
        Do(English, NewGame, "wait 6.1");
        Assert.Equal(6, Count("enemy"));
        Assert.Contains("sound exploisonOfEnemy", Do(Fire + "0.5"));
        Assert.Equal(5, Count("enemy"));
        // hitPoint counts hits taken, not hearts left: an enemy reaching the ship raises it from 0
        // to 1.
        Until(() => LevelManager.hitPoint == 1, 10);
    }

    [Fact]
    public void AShieldDropsIsPickedUpAndWearsOff()
    {
        Do(English, NewGame);
        // Set after New Game starts, since starting a game can reset such values; BonusNumber2 0
        // makes the single kill drop a shield.
        LevelManager.spawners = 1; LevelManager.bonusPossibility = 1; LevelManager.BonusNumber2 = 0;
        Do(Fire + "6.5");
        // No second shield drops while one is out; the flag comes back once it wears off.
        Assert.False(Manager.CreateBonus2Possibility);
        // Holding on the drop's screen point flies the ship over it.
        Do("hold " + At(GameObject.FindWithTag("bonus2").transform.position) + " 1.5");
        Assert.Equal("Shield", Player.name);
        Assert.True(Player.GetComponent<SphereCollider>() != null && Shown("shield_"));
        Do("wait 7");
        Assert.Equal("Player", Player.name);
        Assert.True(Player.GetComponent<SphereCollider>() == null && !Shown("shield_"));
        Assert.True(Manager.CreateBonus2Possibility);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    public void EachBonusWorksAndItsFlagComesBack(int bonus)
    {
        Do(English, NewGame);
        // hitPoint 2 leaves room for the heart bonus to take one hit back.
        LevelManager.spawners = 3; LevelManager.bonusPossibility = 1; LevelManager.hitPoint = 2;
        // Only the bonus under test gets 0, every other number keeps its constructor value, so the
        // kill drops that bonus.
        LevelManager.BonusNumber = bonus == 1 ? 0 : 3; LevelManager.BonusNumber3 = bonus == 3 ? 0 : 1;
        LevelManager.BonusNumber4 = bonus == 4 ? 0 : 4; LevelManager.BonusNumber5 = bonus == 5 ? 0 : 5;
        Do(Fire + "6.5");
        Do("hold " + At(GameObject.FindWithTag(bonus == 1 ? "bonus" : "bonus" + bonus).transform.position) + " 1.5");
        if (bonus == 1) Assert.Equal(1, LevelManager.hitPoint);
        // Faster fire halves fireRate from 0.15 to 0.075 s; stop enemies cuts enemySpeed a
        // hundredfold, 4.2 to 0.042, and raises minTime from 6 to 10; the bomb clears every enemy.
        if (bonus == 3) Assert.True(Player.GetComponent<BulletX>().fireRate == 0.075f && Shown("fasterfire"));
        if (bonus == 4) Assert.True(Math.Abs(Manager.enemySpeed - 0.042f) < 1e-4 && LevelManager.minTime == 10 && Shown("StopEnemiesGUI"));
        if (bonus == 5) Assert.True(Count("enemy") == 0 && Shown("allBomb"));
        // After 7 s each timed bonus has worn off, its values are back and its Create flag lets it
        // drop again.
        Do("wait 7");
        if (bonus == 3) Assert.True(Player.GetComponent<BulletX>().fireRate == 0.15f && !Shown("fasterfire") && Manager.CreateBonus3Possibility);
        if (bonus == 4) Assert.True(Math.Abs(Manager.enemySpeed - 4.2f) < 1e-4 && LevelManager.minTime == 6 && !Shown("StopEnemiesGUI") && Manager.CreateBonus4Possibility);
        if (bonus == 5) Assert.True(!Shown("allBomb") && Manager.CreateBonus5Possibility);
    }

    [Theory]
    [InlineData(0, "bonus2", 1)]
    [InlineData(1, "bonus", 2)]
    public void BonusRollsAreTriedInOrderAndTheShieldOnlyOnce(int hp, string dropped, int afterTwoKills)
    {
        Do(English, NewGame);
        LevelManager.spawners = 1; LevelManager.bonusPossibility = 1; LevelManager.hitPoint = hp;
        // The heart roll comes first: at hitPoint 0 it is passed over and the shield drops, and
        // the second kill drops nothing while that shield is out; at hitPoint 1 both kills drop a
        // heart.
        LevelManager.BonusNumber = LevelManager.BonusNumber2 = 0;
        Do(Fire + "6.5");
        Assert.Equal(1, Count(dropped));
        Do(Fire + "6");
        Assert.Equal(afterTwoKills, Count(dropped));
        Assert.Equal(afterTwoKills, Count("bonus") + Count("bonus2"));
    }

    [Fact]
    public void InTheBossLevelTheShieldAndFasterFireDropOnlyOnce()
    {
        ToBoss(1, 1);
        // Shield and faster fire are both forced, yet the four kills give one of each.
        LevelManager.bonusPossibility = 1; LevelManager.BonusNumber2 = LevelManager.BonusNumber3 = 0;
        string screen = Do(Fire + "4.5");
        Assert.Contains("sound projectileHit", screen);
        Assert.Contains("sound exploisonOfEnemy x4", screen);
        Assert.Equal(1, Count("bonus2"));
        Assert.Equal(1, Count("bonus3"));
        Assert.False(Camera.main.GetComponent<BossLevelBonusPoss>().CreateBonus2Possibility);
    }

    [Fact]
    public void TheTenthHitAndNotTheNinthLosesTheGame()
    {
        Saved(1, 90, 1, 1, 8);
        // Two hearts show at hitPoint 8; the ninth hit leaves one in the corner with the player
        // alive.
        Assert.Contains("gui heart(Clone) x2", Do(English, Continue));
        Assert.Contains("gui heart(Clone) [774,454 26x26]", Until(() => LevelManager.hitPoint == 9, 10));
        Assert.NotNull(Player);
        // The tenth hit kills the player and shows YouLose, and 4 s later the main menu is back.
        string screen = Until(() => GameConstants.playerdead, 3);
        Assert.Contains("sound failedSound", screen);
        Assert.True(Player == null && Shown("YouLose"));
        Assert.Contains("== mainmenu_en", Do("wait 4"));
    }

    [Fact]
    public void PauseStopsTimeAndItsMenuResumesOrLeaves()
    {
        string screen = Do(Turkish, NewGame, Pause);
        Assert.True(Time.timeScale == 0 && AudioListener.pause);
        Assert.Contains("gui ANAMENU", screen);
        Assert.Contains("gui DEVAM", screen);
        Assert.Contains("gui GREY", screen);
        // While paused, a 1 s wait leaves Time.time where it was.
        float time = Time.time;
        Do("wait 1");
        Assert.Equal(time, Time.time);
        // Right resumes with time and sound back; Left leaves for the Turkish main menu, also with
        // both back.
        Assert.Contains("gui pause", Do(Right));
        Assert.True(Time.timeScale == 1 && !AudioListener.pause);
        Assert.Contains("== mainmenu_tr", Do(Pause, Left));
        Assert.True(Time.timeScale == 1 && !AudioListener.pause);
    }

    [Fact]
    public void TheLevelEndsAfterItsTimeLimitAndTheNextIsHarder()
    {
        // Level 3 with a 2 s limit and no spawners, so no enemy can hit the ship.
        Saved(3, 2, 0, 6, 2);
        // At 1 s of 2 the bar the GUI stub records is half full: ten of twenty marks.
        Assert.Contains("time bar [##########..........] 1.0 of 2.0 s", Do(English, Continue, "wait 1"));
        // 2.1 s is past the limit: the level is completed and its time bar is gone.
        string screen = Do("wait 1.1");
        Assert.Contains("gui completedArea", screen);
        Assert.Contains("sound advanceNextLevel", screen);
        Assert.DoesNotContain("time bar", screen);
        Assert.Contains("gui nextlevelbutton", Do("wait 4.25"));
        Assert.Equal(4, LevelManager.levelCount);
        Assert.Equal(3, LevelManager.hitPoint);
        Assert.Equal(12, LevelManager.bonusPossibility);
        Assert.Equal(5, LevelManager.enemyIndex);
        Assert.Equal(2.1f, LevelManager.timeLimit, 4);
        // On this menu the point 280 240 leads back to the main menu.
        Assert.Contains("== mainmenu_en", Do("tap 280 240"));
    }

    [Theory]
    [InlineData(3, 2, 3, 2)]
    [InlineData(4, 6, 6, 1)]
    public void LevelOptionsRestoreHitPointsAndStepOnEvenLevels(int level, int hp, int hpAfter, int spawnersAfter)
    {
        Saved(level, 5, 1, 1, hp);
        // One spawner with minTime 1: by 4.9 s of the 5 s limit one enemy has hit, raising
        // hitPoint by one.
        Do(English, Continue, "wait 4.9");
        Assert.Equal(hp + 1, LevelManager.hitPoint);
        Do("wait 4.5");
        // After level 3 hitPoint stays and spawners become 2; after level 4 hitPoint drops by one
        // and spawners are 1; enemyIndex is 3 more than spawners in both.
        Assert.Equal("postlevelmenu", Application.loadedLevelName);
        Assert.Equal(hpAfter, LevelManager.hitPoint);
        Assert.Equal(spawnersAfter, LevelManager.spawners);
        Assert.Equal(3 + spawnersAfter, LevelManager.enemyIndex);
    }

    [Fact]
    public void ThePostLevelMenuSavesAndLeadsToTheNextLevel()
    {
        Saved(1, 1, 0);
        // Level 1 with a 1 s limit: by 5.5 s the Turkish post-level menu is up and the save
        // already holds level 2.
        string screen = Do(Turkish, Continue, "wait 5.5");
        Assert.Contains("gui yenilevel", screen);
        Assert.DoesNotContain("gui nextlevelbutton", screen);
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        screen = Do("tap 520 240");
        Assert.Contains("== Scene1", screen);
        Assert.Contains("LT2", screen);
    }

    [Fact]
    public void TheBackgroundFollowsTheLevelAndSurvivalPicksOne()
    {
        string screen = Do(English, NewGame);
        Assert.Contains("seen Background0", screen);
        Assert.Contains("gui levelTitle [200,192 417x90] LT1", screen);
        Assert.DoesNotContain("levelTitle", Do("wait 3.1"));
        screen = Do(Pause, Left, Survival);
        // Survival picks a background from 1 to 20.
        Assert.InRange(int.Parse(Regex.Match(screen, @"seen Background(\d+)").Groups[1].Value), 1, 20);
    }

    [Fact]
    public void BothBossesFallAndTheGameIsWon()
    {
        // No spawners, so only the bosses and their projectiles are in play.
        ToBoss(0);
        // Holding one unit from the ship turns it toward a boss without moving it.
        string screen = "";
        // Up to 60 half-second holds, 30 s of play, each aimed anew at a boss still alive.
        for (int i = 0; i < 60 && Count("boss") + Count("boss2") > 0; i++)
        {
            Vector3 toward = (GameObject.FindWithTag("boss") ?? GameObject.FindWithTag("boss2")).transform.position - Player.transform.position;
            screen = Do("hold " + At(Player.transform.position + toward * (1 / toward.magnitude)) + " 0.5");
        }
        Assert.True(GameConstants.boss1dead && GameConstants.boss2dead);
        Assert.Contains("sound diesOfBoss", screen);
        Assert.Contains("sound advanceNextLevel", screen);
        // The completed screen comes first, then the main menu, with progress back at level 1 and
        // both boss flags cleared.
        Assert.Contains("gui completedArea", Do("wait 2.5"));
        Assert.Contains("== mainmenu_en", Do("wait 2.5"));
        Assert.Equal(1, LevelManager.levelCount);
        Assert.False(GameConstants.boss1dead || GameConstants.boss2dead);
    }

    [Fact]
    public void AProjectileHurtsThePlayerAndTheRestLeaveTheField()
    {
        ToBoss(0);
        // By 3.4 s a boss projectile has hit the ship, with six still flying; all are gone 4 s
        // later.
        Assert.Contains("sound projectileHit", Do("wait 3.4"));
        Assert.Equal(1, LevelManager.hitPoint);
        Assert.Equal(6, Count("projectile"));
        Do("wait 4");
        Assert.Equal(0, Count("projectile"));
    }

    [Fact]
    public void SurvivalScoresKillsAndBackReturnsToTheMenu()
    {
        Assert.Contains("text Score  0 /  Best   0", Do(English, Survival));
        LevelManager.spawners = 1;
        // One kill scores 10; the point 690 45 is the back button.
        Assert.Contains("text Score  10", Do(Fire + "6.5"));
        Assert.Contains("== mainmenu_en", Do("tap 690 45"));
    }

    [Fact]
    public void SurvivalStepsUpEveryThirtySecondsToItsCaps()
    {
        Do(English, Survival);
        // No spawners and a huge minTime keep enemies out, so only the timed steps change the
        // values.
        LevelManager.spawners = 0; LevelManager.minTime = 100;
        Do("wait 59");
        Assert.Equal(10, LevelManager.bonusPossibility);
        LevelManager.spawners = 16; LevelManager.enemyIndex = 13;
        // After the 60 s step spawners stay at 16 while enemyIndex still rises from 13 to 14;
        // enemySpeed is 4.2 × 1.03, bonusPossibility goes from 10 to 12 and minTime from 100 to
        // 99.9.
        Do("wait 1.2");
        Assert.Equal(4.2f * 1.03f, Manager.enemySpeed, 4);
        Assert.Equal(12, LevelManager.bonusPossibility);
        Assert.Equal(16, LevelManager.spawners);
        Assert.Equal(14, LevelManager.enemyIndex);
        Assert.Equal(99.9f, LevelManager.minTime, 4);
        // The step that ends as the next one starts leaves that one running.
        Do("wait 30");
        // 30 s later bonusPossibility has risen by 2 again.
        Assert.Equal(14, LevelManager.bonusPossibility);
    }

    [Theory]
    [InlineData(0, 10)]
    [InlineData(30, 30)]
    public void SurvivalKeepsTheBestScoreOnlyWhenBeaten(int best, int kept)
    {
        PlayerPrefs.SetInt("HighScore", best);
        Do(English, Survival);
        // hitPoint 9 makes the next hit end the run; the one kill scores 10, which replaces a best
        // of 0 but not of 30.
        LevelManager.spawners = 1; LevelManager.hitPoint = 9;
        Do(Fire + "6.5");
        Until(() => GameConstants.playerdead, 10);
        Assert.Equal(kept, PlayerPrefs.GetInt("HighScore"));
    }
}
