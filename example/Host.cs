// The start: plays the host's part for the game's scripts. It builds the scenes with the scripts of
// src/, loads the first one, reads typed commands and prints the screen as text after each.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Returned in place of a screen for any line that does not parse: an empty line, an unknown
    /// verb, a wrong number of arguments or an argument that is not a number.
    /// </summary>
    const string Usage = "commands: tap X Y | hold X Y SECONDS | wait SECONDS (pixels from the bottom left of an 800 x 480 screen)";

    public static void Main()
    {
        // Begin must run before the first Show, because it builds and starts the first scene that
        // Show reads.
        Begin();
        Console.WriteLine(Usage);
        Console.WriteLine(Show());
        string line;
        // Reading stops once a script sets Engine.quit or the input ends. Each line gets one
        // reply: either the usage text or the screen after the command.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Console.WriteLine(Do(line));
    }

    // Registers the scenes, loads the first one and runs its first frame.
    public static void Begin()
    {
        Engine.scenes["language"] = Language;
        // One builder serves both menu scenes, so loading either name builds the same menu.
        Engine.scenes["mainmenu_en"] = Engine.scenes["mainmenu_tr"] = Menu;
        Engine.scenes["Scene1"] = () => Play(true, false);
        Engine.scenes["Survival"] = () => Play(false, false);
        Engine.scenes["Boss"] = () => Play(false, true);
        Engine.scenes["postlevelmenu"] = PostLevel;
        // Loading clears any earlier scene and then calls the builder. The single Frame that
        // follows runs the new scripts' Start and first Update, so the first screen already shows
        // their setup.
        Engine.Load("language");
        Engine.Frame();
    }

    public static string Do(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] n = new float[words.Length];
        // Every word after the verb must parse as an invariant-culture float, or nothing runs. n
        // has one spare slot, and the parsed values start at n[0].
        for (int i = 1; i < words.Length; i++)
            if (!float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i - 1])) return Usage;
        // The key joins the verb with its argument count. "tap 400 240" gives "tap 2" with n =
        // {400, 240, 0}. "tap 400" gives "tap 1" and falls through to Usage, as an empty line does
        // with the key "".
        string verb = words.Length == 0 ? "" : words[0] + " " + (words.Length - 1);
        // A tap is a hold of one frame step, so it takes two frames in all: one pressed, one
        // released.
        if (verb == "tap 2") Press(n[0], n[1], Engine.step);
        else if (verb == "hold 3") Press(n[0], n[1], n[2]);
        else if (verb == "wait 1") Run(n[0]);
        else return Usage;
        return Show();
    }

    // Fire1 is held over the point for that long, then let go for a frame.
    static void Press(float x, float y, float seconds)
    {
        // The pointer stays at this point after the release, until another tap or hold moves it.
        Input.mousePosition = new Vector3(x, y, 0);
        Input.fire1 = true;
        Run(seconds);
        Input.fire1 = false;
        // The extra frame with fire1 false lets scripts see the release, because Frame copies
        // fire1 into fire1Before only at the end of each frame.
        Run(Engine.step);
    }

    static void Run(float seconds)
    {
        // The frame count is seconds over the 0.02 s step, rounded half to even. So wait 1 runs 50
        // frames, while wait 0.01 (exactly half a step) and any negative time run none. Frames
        // still run while Time.timeScale is 0, but Time.time does not move then. The loop ends
        // early once a script quits.
        for (int i = 0; i < Math.Round(seconds / Engine.step) && !Engine.quit; i++) Engine.Frame();
    }

    public static string Show()
    {
        StringBuilder screen = new StringBuilder();
        // Identical events merge into one line with a count, in order of first occurrence. For
        // example, three "sound bulletSound" events print as "sound bulletSound x3".
        foreach (IGrouping<string, string> e in Engine.events.GroupBy(e => e))
            screen.AppendLine(e.Key + (e.Count() > 1 ? " x" + e.Count() : ""));
        // Clearing here means each event is shown once, on the screen that follows the command
        // that caused it.
        Engine.events.Clear();
        // Once the game has quit, the scene is not read; only the pending events and this note are
        // returned.
        if (Engine.quit) return screen + "the game has quit";
        screen.AppendFormat(CultureInfo.InvariantCulture, "== {0}  time {1:0.00}{2}\n", Application.loadedLevelName, Time.time, Time.timeScale == 0 ? "  paused" : "");
        // Enabled GUI textures are grouped by name, and only the first of a group supplies the
        // rect and texture shown. Gui places each one at the screen centre with an empty inset.
        // Until a script sets pixelInset, its rect prints as a zero-size point and
        // GUILayer.HitTest cannot hit it.
        foreach (IGrouping<string, GUITexture> g in Engine.scene.Select(o => o.guiTexture).Where(t => t != null && t.enabled).GroupBy(t => t.name))
            screen.AppendFormat("gui {0}{1} [{2}]{3}\n", g.Key, g.Count() > 1 ? " x" + g.Count() : "", g.First().GetScreenRect(), g.First().texture == null ? "" : " " + g.First().texture.name);
        // Newlines become " / " so each text stays on one output line.
        foreach (GUIText text in Engine.scene.Select(o => o.GetComponent<GUIText>()).Where(t => t != null && t.enabled))
            screen.AppendLine("text " + text.text.Replace("\n", " / "));
        // Each bar is x seconds of y, drawn as 20 cells. For example, x 15 of y 60 fills round(20
        // × 15 / 60) = 5 cells with # and pads the other 15 with dots. The clamp keeps an x above
        // y, or below zero, within 0 to 20 cells.
        foreach (Vector2 bar in Engine.bars)
            screen.AppendFormat(CultureInfo.InvariantCulture, "time bar [{0}] {1:0.0} of {2:0.0} s\n", new string('#', (int)Math.Clamp(Math.Round(20 * bar.x / bar.y), 0, 20)).PadRight(20, '.'), bar.x, bar.y);
        // Every enabled renderer is listed, ungrouped, by its material's main texture name, or by
        // its object's name when it has no texture.
        string[] seen = Engine.scene.Select(o => o.GetComponent<Renderer>()).Where(r => r != null && r.enabled).Select(r => r.material.mainTexture == null ? r.name : r.material.mainTexture.name).ToArray();
        if (seen.Length > 0) screen.AppendLine("seen " + string.Join(", ", seen));
        GameObject player = GameObject.FindWithTag("Player");
        if (player != null) screen.AppendLine("player " + player.name + " at " + At(player));
        // Every other tagged object is counted by tag. Positions are listed only for a tag with
        // three or fewer objects, so five enemies show as "enemy 5". Prefabs are out of the scene
        // and so are not counted.
        string[] alive = Engine.scene.Where(o => o.tag != "Untagged" && o.tag != "MainCamera" && o.tag != "Player").GroupBy(o => o.tag)
            .Select(g => g.Key + " " + g.Count() + (g.Count() <= 3 ? " at " + string.Join(" ", g.Select(At)) : "")).ToArray();
        if (alive.Length > 0) screen.AppendLine("alive " + string.Join(", ", alive));
        return screen.ToString().TrimEnd();
    }

    // Where an object shows on the screen, in pixels.
    static string At(GameObject o)
    {
        // The mapping assumes a camera over the world origin looking down, as Cam places it;
        // orthographicSize is half the visible height in world units. With the default 18 and the
        // 800 x 480 screen of Usage, z = 18 maps to the top edge, 480. Likewise x = 30 maps to the
        // right edge: 800 × (0.5 + 30 × 480 / (36 × 800)) = 800.
        float size = Camera.main.orthographicSize;
        Vector3 p = o.transform.position;
        return string.Format(CultureInfo.InvariantCulture, "{0:0},{1:0}", Screen.width * (0.5f + p.x * Screen.height / (2 * size * Screen.width)), Screen.height * (0.5f + p.z / (2 * size)));
    }

    static GameObject Make(string name, string tag, float x, float z)
    {
        GameObject o = new GameObject(name) { tag = tag };
        // Objects made here sit at height 3, so the collider distance between two of them reduces
        // to their x,z spacing.
        o.transform.position = new Vector3(x, 3, z);
        return o;
    }

    /// <summary>
    /// The new object joins the scene in its constructor and is taken out again at once. It
    /// therefore serves only as a template for Instantiate, and its copies keep its tag.
    /// </summary>
    static GameObject Prefab(string name, string tag = "Untagged") { return Engine.Prefab(new GameObject(name) { tag = tag }); }

    /// <summary>
    /// A sound is a prefab holding an AudioSource. Each Instantiate of it while audio is not paused
    /// adds a "sound name" event to the next screen.
    /// </summary>
    static AudioSource Sound(string name) { return Prefab(name).AddComponent<AudioSource>(); }

    static GUITexture Gui(string name, float z, bool shown = true)
    {
        GUITexture t = new GameObject(name).AddComponent<GUITexture>();
        // x and y are screen fractions, so every element starts at the centre. Where several
        // overlap, GUILayer.HitTest picks the one with the highest z.
        t.transform.position = new Vector3(0.5f, 0.5f, z);
        // Passing false keeps the element out of hit tests and out of Show until a script enables
        // it.
        t.enabled = shown;
        return t;
    }

    static GameObject Cam()
    {
        // Camera.main finds this object by the MainCamera tag. Its GUILayer provides the HitTest
        // that finds GUI textures.
        GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.transform.position = new Vector3(0, 20, 0);
        cam.AddComponent<Camera>();
        cam.AddComponent<GUILayer>();
        return cam;
    }

    static void Language()
    {
        LanguageControl c = Cam().AddComponent<LanguageControl>();
        c.background = Gui("background", 0);
        c.turkish = Gui("turkish", 1);
        c.english = Gui("english", 1);
    }

    static void Menu()
    {
        MainMenu m = Cam().AddComponent<MainMenu>();
        m.backGround = Gui("background", 0);
        m.logo = Gui("logo", 1);
        m.gameTitle = Gui("title", 1);
        m.startBttn = Gui("start", 2);
        m.continueBttn = Gui("continue", 2);
        m.quitBttn = Gui("quit", 2);
        m.survival = Gui("survival", 2);
        m.rate = Gui("rate", 2);
        m.developer = Gui("developer", 2);
        m.mute = Gui("mute", 2);
        // The textures are named so that Show prints which one a script puts on the mute button.
        m.muted = new Texture2D { name = "muted" };
        m.unMuted = new Texture2D { name = "unMuted" };
    }

    static void PostLevel()
    {
        NextLevel n = Cam().AddComponent<NextLevel>();
        n.backGround = Gui("background", 0);
        n.grey = Gui("grey", 1);
        n.mmButton = Gui("mainmenubutton", 2, false);
        n.nlButton = Gui("nextlevelbutton", 2, false);
        n.amButton = Gui("anamenu", 2, false);
        n.deButton = Gui("yenilevel", 2, false);
    }

    // Scene1 is timed, Boss has the bosses, Survival is neither.
    static void Play(bool timed, bool boss)
    {
        // Survival is the case with neither flag; it gets its own background, score and high-score
        // parts below.
        bool survival = !timed && !boss;
        GameObject cam = Cam();
        cam.AddComponent<AudioSource>();
        GameObject explosion = Prefab("explosion"), fireworks = Prefab("fireworks");
        AudioSource enemyDies = Sound("exploisonOfEnemy");
        GameObject[] bonuses = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Names run bonus1 to bonus5. The first is tagged plain "bonus" and the rest use their
            // own name as tag; for example, i = 2 gives bonus3 tagged bonus3.
            bonuses[i] = Prefab("bonus" + (i + 1), i == 0 ? "bonus" : "bonus" + (i + 1));
            bonuses[i].AddComponent<SphereCollider>();
        }

        EnemyManager manager = cam.AddComponent<EnemyManager>();
        manager.enemies = new GameObject[14];
        for (int i = 0; i < 14; i++)
        {
            GameObject e = manager.enemies[i] = Prefab("enemy" + (i + 1), "enemy");
            // LookRotation of (0,0,-1) gives a yaw of atan2(0,-1)/2 = π/2, about (0,1,0,0), which
            // is a half turn about y. So TransformDirection(Vector3.forward) on the template gives
            // (0,0,-1), screen down.
            e.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, -1));
            // Two colliders touch when their centres are closer than the sum of their radii, so an
            // enemy and the player meet under 2 units apart.
            e.AddComponent<Collider>().radius = 1;
            Enemy enemy = e.AddComponent<Enemy>();
            enemy.explosionParticle = explosion;
            enemy.exploisonOfEnemy = enemyDies;
            enemy.Bonus = bonuses[0];
            enemy.Bonus2 = bonuses[1];
            enemy.Bonus3 = bonuses[2];
            enemy.Bonus4 = bonuses[3];
            enemy.Bonus5 = bonuses[4];
        }
        float[] spawnX = { 0, 0, -30, 30, -24, 24, -12, 12, -24, 24, -12, 12, -30, 30, -30, 30 };
        float[] spawnZ = { 16, -16, 0, 0, 16, -16, 16, -16, -16, 16, -16, 16, 8, -8, -8, 8 };
        // enemyPointsArray must already hold at least 16 slots. The points are untagged, so they
        // stay in the scene but never appear in the alive line. For example, (-30, 0) sits on the
        // left edge at pixel 0,240 and (0, 16) near the top at 400,453.
        for (int i = 0; i < 16; i++) manager.enemyPointsArray[i] = Make("spawn" + i, "Untagged", spawnX[i], spawnZ[i]).transform;

        HUDOptions hud = cam.AddComponent<HUDOptions>();
        hud.heartGUI = Gui("heart", 3);
        // The heart is built in the scene and then taken out, so only its copies show.
        Engine.Prefab(hud.heartGUI.gameObject);
        hud.pauseGUI = Gui("pause", 3);
        // HUD parts sit at z 3, the grey layer and result panels at z 4, and the menu buttons at z
        // 5. A tap where a button overlaps the grey layer therefore hits the button.
        hud.grey = Gui("GREY", 4, false);
        hud.ana = Gui("ANAMENU", 5, false);
        hud.devam = Gui("DEVAM", 5, false);
        hud.main = Gui("QUIT", 5, false);
        hud.resume = Gui("PLAY", 5, false);
        hud.youWin = Gui("completedArea", 4, false);
        hud.kazandin = Gui("tamamladin", 4, false);
        hud.youLose = Gui("YouLose", 4, false);
        hud.kaybettin = Gui("kaybettin", 4, false);
        hud.shieldGUI = Gui("shield_", 3, false);
        hud.fasterfireGUI = Gui("fasterfire", 3, false);
        hud.stopEnemiesGUI = Gui("StopEnemiesGUI", 3, false);
        hud.allBomb = Gui("allBomb", 3, false);
        hud.advanceNextLevel = Sound("advanceNextLevel");
        if (timed)
        {
            cam.AddComponent<TimeManager>().advanceNextLevel = hud.advanceNextLevel;
            cam.AddComponent<TimeSlider>();
        }
        if (boss) cam.AddComponent<BossLevelBonusPoss>();

        GameObject background = new GameObject("background");
        background.AddComponent<Renderer>();
        if (survival)
        {
            background.AddComponent<BGControl>();
            cam.AddComponent<SurvivalConstants>();
            cam.AddComponent<HighScoreControl>().back = Gui("back", 3);
            GameObject score = new GameObject("score");
            score.AddComponent<GUIText>();
            score.AddComponent<GUITextControl>();
        }
        else background.AddComponent<BackgroundControl>().levelTitle = Gui("levelTitle", 2);

        GameObject player = Make("Player", "Player", 0, 0);
        player.AddComponent<Collider>().radius = 1;
        PlayerControl control = player.AddComponent<PlayerControl>();
        control.fireworksParticle = fireworks;
        control.explosionParticle = explosion;
        control.exploisonOfEnemy = enemyDies;
        control.addhpSound = Sound("addhpSound");
        control.enableShield = Sound("enableShield");
        control.activateFasterFire = Sound("activateFasterFire");
        control.pauseEnemiesSound = Sound("pauseEnemiesSound");
        control.failedSound = Sound("failedSound");
        BulletX gun = player.AddComponent<BulletX>();
        GameObject bullet = Prefab("bullet", "bullet");
        // Instantiate of this Rigidbody copies the whole bullet object, with its collider and
        // BulletManager, and returns the matching Rigidbody on the copy.
        gun.bullet = bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<SphereCollider>().radius = 0.3f;
        bullet.AddComponent<BulletManager>();
        gun.bulletSound = Sound("bulletSound");
        GameObject shield = new GameObject("shield");
        // As a child, the shield is destroyed along with the player. While enabled, its Renderer
        // lists it under seen.
        shield.transform.parent = player.transform;
        shield.AddComponent<Renderer>();

        // Scene1 and Survival end here; only Boss gets bosses and projectiles.
        if (!boss) return;
        for (int i = 0; i < 2; i++)
        {
            GameObject b = Make("boss" + (i + 1), i == 0 ? "boss" : "boss2", i == 0 ? -20 : 20, 12);
            b.AddComponent<Collider>().radius = 3;
            BossControl c = b.AddComponent<BossControl>();
            c.bossExplosionParticle = explosion;
            c.diesOfBoss = Sound("diesOfBoss");
        }
        GameObject tiny = Prefab("tinyExplosion");
        AudioSource hit = Sound("projectileHit");
        // Seven projectiles, at x = -24, -16, …, 24, are placed live in the scene rather than as
        // templates.
        for (int x = -24; x <= 24; x += 8)
        {
            GameObject p = Make("projectile", "projectile", x, 17);
            // At 5 units per second, or 0.1 per frame, a projectile starting at z 17 reaches z 0
            // after 3.4 s, and it does not move while the time scale is 0.
            p.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, -5);
            p.AddComponent<SphereCollider>();
            ProjectileManager m = p.AddComponent<ProjectileManager>();
            m.Bonus = bonuses[0];
            m.Bonus2 = bonuses[1];
            m.Bonus3 = bonuses[2];
            m.tinyExplosionParticle = tiny;
            m.exploison = hit;
        }
    }
}
