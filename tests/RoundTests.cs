using System.Linq;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Enemies, single-player rounds, the camera and background, and health.</summary>
public class RoundTests
{
    // A single-player round of a mode, reached from the main menu (Random seeded, so spawns and enemy picks repeat).
    static void Round(int mode)
    {
        UnityEngine.Random.InitState(5);
        Play.From("tap Ui/Canvas/Main/SinglePlayer", "tap Ui/Canvas/SinglePlayer/Mode" + mode, "tap Ui/Canvas/SinglePlayer/Next", "tap Ui/Canvas/Ready/Play", "wait 0.1");
    }

    static Enemy_Movement_AI[] Enemies() { return Object.FindObjectsOfType<Enemy_Movement_AI>(); }
    static void Calm() { foreach (var e in Enemies()) e.transform.root.gameObject.SetActive(false); }
    static void Put(Component c, float x, float y) { Transform r = c.transform.root; r.position = new Vector3(x, y, 0f); r.GetComponent<Rigidbody2D>().velocity = Vector2.zero; }
    static string Text(string path) { return Play.Get<Text>(path).text; }
    static Player_Health Body(string root) { return Play.Find(root).GetComponentInChildren<Player_Health>(); }
    static Vector2 Velocity(Component c) { return c.transform.root.GetComponent<Rigidbody2D>().velocity; }
    static int Shots() { return Object.FindObjectsOfType<Bullet_Hit>().Count(b => b.Player == "Enemy") + Object.FindObjectsOfType<Grenade_hit_and_blast>().Count(b => b.Player == "Enemy"); }
    // Removes every projectile in flight, the player's and the enemies'.
    static void ClearShots() { foreach (Rigidbody2D s in Object.FindObjectsOfType<Rigidbody2D>().Where(s => s.GetComponent<Bullet_Hit>() || s.GetComponent<Grenade_hit_and_blast>())) Object.DestroyImmediate(s.gameObject); }
    static bool Ended() { return Play.Get<Animator>("Ui").GetBool("Dead"); }
    static readonly Vector3[] Spawns = { new Vector3(-14, -1), new Vector3(-6, -1), new Vector3(6, -1), new Vector3(14, -1), new Vector3(-7, 2.5f), new Vector3(7, 2.5f) };
    // At a spawn point, or standing on the floor there.
    static void AtASpawn(Transform t) { Assert.Contains(Spawns, s => Vector3.Distance(s, t.root.position) < 0.02f); }

    // The enemy wears a look and holds a weapon, walks toward the player, stops in range and shoots.
    [Fact]
    public void Enemy_WalksToThePlayer_StopsInRangeAndShoots()
    {
        Round(0);
        Enemy_Movement_AI e = Enemies()[0];
        string[] looks = { "cat 1", "ninja 1", "Panda 1", "zombie 1", "Player_Animation" };
        Assert.Equal(looks[e.characterDreass], e.GetComponent<Animator>().runtimeAnimatorController.name);
        int weapon = e.transform.root.GetComponent<Animator>().GetInteger("Selected Weapon");
        Assert.InRange(weapon, 1, 5);
        Assert.True(e.transform.GetChild(weapon + 1).gameObject.activeSelf);
        foreach (var other in Enemies().Skip(1)) other.transform.root.gameObject.SetActive(false);
        Player_Health p = Body("Player");
        // Top platform (surface y 5.5): the enemy stands on it, the player (off the level) is level with it as it starts to fall.
        Put(e, 2f, 5.51f); Put(p, -25f, 5.51f);
        Play.Then("wait 0.1");
        Assert.Equal(-10f, Velocity(e).x);
        Assert.False(e.inrange);
        Assert.Equal(0, Shots());
        Put(p, e.transform.position.x + 2f, 5.51f);
        Play.Then("wait 0.01");   // one frame: a grenade fired this close bursts on the next
        Assert.True(e.inrange);
        Assert.Equal(0f, Velocity(e).x);
        Assert.True(Shots() > 0);
        Transform gun = e.transform.GetChild(weapon + 1);
        Vector3 at = gun.localPosition;
        ClearShots();
        Put(p, e.transform.position.x - 2f, 5.51f);   // on its left: the art turns, and the gun stays where it is as it fires
        for (int i = 0; i < 900 && Shots() == 0; i++) EngineHost.Frame();
        Assert.Equal(-1f, e.GetComponent<animatorcontroller>().artscalecach.x);
        Assert.True(Shots() > 0);
        Assert.Equal(at, gun.localPosition);
    }

    // Each weapon's range (Selected Weapon 1..6), counted only with no floor between the two; the gun fires only in range.
    [Fact]
    public void Enemy_InRangeByWeapon_OnlyWithAClearLine()
    {
        Round(0);
        float[] range = { 0f, 10f, 4f, 3f, 20f, 5f, 0.5f };
        Enemy_Movement_AI[] all = Enemies();
        Assert.Equal(new[] { 3, 5 }, all.Select(e => e.transform.root.GetComponent<Animator>().GetInteger("Selected Weapon")));
        Player_Health p = Body("Player");
        foreach (Enemy_Movement_AI e in all)
        {
            foreach (Enemy_Movement_AI x in all) x.transform.root.gameObject.SetActive(x == e);
            float r = range[e.transform.root.GetComponent<Animator>().GetInteger("Selected Weapon")];
            Put(e, -5f, -0.99f); Put(p, r - 5.2f, -0.49f);
            Play.Then("wait 0.01");
            Assert.True(e.inrange);
            Put(e, -5f, -0.99f); Put(p, r - 4.8f, -0.49f);
            Play.Then("wait 0.01");
            Assert.False(e.inrange);
            // Under the top platform (y 5 to 5.5), nearer than any gun's range; the shots in flight are cleared first.
            ClearShots();
            Put(e, 0f, 5.51f); Put(p, 0f, 3f);
            Play.Then("wait 0.5");
            Assert.False(e.inrange);
            Assert.Equal(0, Shots());
        }
    }

    // Below the player it takes the drop zone whose way to the player is shortest, even when the player is the other way;
    // with the player on a platform it walks to a climb zone, jumps there and lands on the player's platform.
    [Fact]
    public void Enemy_HeadsForTheBestDropZone_AndClimbsToThePlayersPlatform()
    {
        Round(0);
        Enemy_Movement_AI e = Enemies()[0];
        foreach (var other in Enemies().Skip(1)) other.transform.root.gameObject.SetActive(false);
        Player_Health p = Body("Player");
        Put(e, 5f, 2.51f); Put(p, 6f, -0.99f);
        Play.Then("wait 0.1");
        Assert.Equal(-10f, Velocity(e).x);
        Put(e, -18f, -0.99f); Put(p, -7f, 2.51f);
        Play.Then("wait 2");
        Assert.Equal(RigidbodyConstraints2D.FreezeRotation, e.transform.root.GetComponent<Rigidbody2D>().constraints);
        Assert.InRange(e.transform.position.x, -11f, -3f);
        Assert.Equal(2.51f, e.transform.position.y, 2);
    }

    // A dead enemy respawns with full health at a spawn point; every fifth kill adds an enemy, five at most.
    [Fact]
    public void Enemy_Respawns_AndEveryFifthKillAddsOne_FiveAtMost()
    {
        Round(0);
        Player_Health e = Enemies()[0].GetComponent<Player_Health>();
        var sm = Play.Get<Stage_Manager>("Stage");
        Put(Body("Player"), 0f, 50f);   // out of every gun's range, so no blast kills an enemy on the way
        for (int kill = 1; kill <= 20; kill++)
        {
            Put(e, 0f, 20f);
            e.Decrease_Health(10f);
            Assert.Equal(10f, e.playerHealth);
            AtASpawn(e.transform);
            Assert.Equal(System.Math.Min(5, 2 + kill / 5), sm.enemy_no);
            Play.Then("wait 0.02");
            Assert.Equal(sm.enemy_no, Enemies().Length);
        }
        Assert.EndsWith("-20", Text("Ui/Canvas/Score/Score"));
    }

    // A scripted session from the main menu reaches a running single-player round.
    [Fact]
    public void Session_FromTheMainMenu_ReachesARunningRound()
    {
        Round(0);
        Assert.Equal("Stage", EngineHost.ActiveScene);
        Assert.Equal(new Color(0.35f, 0.6f, 0.85f, 1f), Camera.main.backgroundColor);   // the stage's r, g, b, a fields
        AtASpawn(Play.Find("Player").transform);
        Assert.Equal(2, Enemies().Length);
        Assert.Equal(1, InterstitialAd.Last.Loads);
        Assert.Equal("0-1:44-0", Text("Ui/Canvas/Score/Score"));
        Calm();
        Play.Then("wait 1");
        Assert.Equal("0-1:43-0", Text("Ui/Canvas/Score/Score"));
        Assert.False(Ended());
    }

    // What each mode sets up: the player's health and weapon, the enemies, and the bars' maximum (10, 100 or 500).
    [Theory]
    [InlineData(0, 10f, 2, 1, 0.5f)]
    [InlineData(1, 100f, 2, 1, 0.95f)]
    [InlineData(2, 100f, 2, 6, 0.95f)]
    [InlineData(3, 500f, 5, 1, 0.99f)]
    public void Modes_SetHealthWeaponEnemiesAndBars(int mode, float health, int enemies, int weapon, float fill)
    {
        Round(mode);
        Player_Health p = Body("Player");
        Assert.Equal(health, p.playerHealth);
        Assert.Equal(weapon, Play.Get<Animator>("Player").GetInteger("Selected Weapon"));
        Assert.Equal(weapon, Play.Get<Weapon_Select_In_Player>("Player").selected_Weapon);   // the aim stick aims this one
        Assert.Equal(mode != 2, Play.Get<Weapn_Select_Screen>("Ui/GUI user Controlls/Weapon_Select_Button").enabled);
        Assert.Equal(enemies, Enemies().Length);
        Assert.Equal(enemies, Play.Get<Stage_Manager>("Stage").enemy_no);
        p.Decrease_Health(5f);
        Assert.Equal(fill, Play.Get<Image>("Player/Health/Life").fillAmount, 3);
        Player_Health e = Enemies()[0].GetComponent<Player_Health>();
        e.Decrease_Health(5f);
        Assert.Equal(0.5f, e.transform.parent.Find("Health/Life").GetComponent<Image>().fillAmount, 3);
    }

    // Mode 0 counts down from 1:45, respawns the player on each death (health, or below y -10), then shows the result.
    [Fact]
    public void Mode0_CountsDownFrom1_45_RespawnsThePlayer_ThenShowsTheResult()
    {
        Round(0);
        PlayGamesPlatform.Instance.Scores.Clear();
        int shown = InterstitialAd.Last.Shows;
        Player_Health e = Enemies()[0].GetComponent<Player_Health>(), p = Body("Player");
        for (int i = 0; i < 7; i++) e.Decrease_Health(10f);
        p.Decrease_Health(10f);
        AtASpawn(p.transform);
        Assert.Equal(10f, p.playerHealth);
        Calm();
        p.Decrease_Health(3f);
        Put(p, 20f, -0.99f);   // near the floor's right end (x 22)
        Play.Then("press Ui/GUI user Controlls/Right_Button", "wait 0.4", "release Ui/GUI user Controlls/Right_Button", "wait 0.8");
        AtASpawn(p.transform);
        Assert.Equal(10f, p.playerHealth);
        Assert.Equal("2-1:43-7", Text("Ui/Canvas/Score/Score"));
        Play.Then("wait 58");
        Assert.Equal("2-0:45-7", Text("Ui/Canvas/Score/Score"));
        Play.Then("wait 43.5");
        Assert.Equal("2-0:02-7", Text("Ui/Canvas/Score/Score"));
        Assert.False(Ended());
        Play.Then("wait 2");
        Assert.True(Ended());
        Assert.True(Play.Find("Ui/Canvas/Result/Replay").activeInHierarchy);
        Assert.Equal("Player Score - 7", Text("Ui/Canvas/Result/PlayerScore"));
        Assert.Equal("Enemy Score - 2", Text("Ui/Canvas/Result/EnemyScore"));
        Assert.Equal("Score - 2.33", Text("Ui/Canvas/Result/Score"));
        Assert.Equal(233, PlayGamesPlatform.Instance.Scores["LEADERBOARD_STAGES_PASSED_ID"]);
        Assert.Equal(shown + 1, InterstitialAd.Last.Shows);
    }

    // Modes 1 and 3 end on the first death with kills per death on their board; a second death changes nothing.
    [Theory]
    [InlineData(1, "LEADERBOARD_KILLS_ID")]
    [InlineData(3, "LEADERBOARD_DEATHMATCH_WINS_ID")]
    public void OneLifeModes_EndOnTheFirstDeath(int mode, string board)
    {
        Round(mode);
        PlayGamesPlatform.Instance.Scores.Clear();
        Player_Health e = Enemies()[0].GetComponent<Player_Health>(), p = Body("Player");
        for (int i = 0; i < 7; i++) e.Decrease_Health(10f);
        Calm();   // no enemy's blast kills one after this
        Play.Then("wait 0.1");
        Assert.False(Ended());
        p.Decrease_Health(p.playerHealth);
        Play.Then("wait 0.02");
        Assert.True(Ended());
        AtASpawn(p.transform);
        Assert.Equal("1-7", Text("Ui/Canvas/Score/Score"));
        Assert.Equal("Player Score - 7", Text("Ui/Canvas/Result/PlayerScore"));
        Assert.Equal("Score - 7.00", Text("Ui/Canvas/Result/Score"));
        Assert.Equal(7, PlayGamesPlatform.Instance.Scores[board]);
        PlayGamesPlatform.Instance.Scores.Clear();
        p.Decrease_Health(p.playerHealth);
        Play.Then("wait 0.02");
        Assert.Equal("1-7", Text("Ui/Canvas/Score/Score"));
        Assert.Empty(PlayGamesPlatform.Instance.Scores);
    }

    // Mode 2: the clock counts up, enemies come in at 40 and 58 s (two are there from the start), and the first death
    // shows the time survived and reports it in sixtieths of a second.
    [Fact]
    public void Mode2_ClockCountsUp_EnemiesComeIn_DeathShowsTheTime()
    {
        Round(2);
        PlayGamesPlatform.Instance.Scores.Clear();
        var sm = Play.Get<Stage_Manager>("Stage");
        Calm();
        Play.Then("wait 39");
        Assert.Equal("0:39", Text("Ui/Canvas/Score/Score"));
        Assert.Equal(2, sm.enemy_no);
        Play.Then("wait 2");
        Assert.Equal(3, sm.enemy_no);
        Calm();
        Play.Then("wait 17");
        Assert.Equal(3, sm.enemy_no);
        Play.Then("wait 1");
        Assert.Equal(5, sm.enemy_no);
        Assert.Equal(2, Enemies().Length);   // the two that came at 58 s (the others were stopped)
        Player_Health p = Body("Player");
        p.Decrease_Health(p.playerHealth);
        Assert.True(Ended());
        Assert.Equal("Score - 0:59", Text("Ui/Canvas/Result/Score"));
        Assert.InRange(PlayGamesPlatform.Instance.Scores["LEADERBOARD_SECONDS_PLAYED_ID"], 59 * 60, 60 * 60);
    }

    // The camera follows "Player" ahead of its travel and finds a new one after it is destroyed; the background
    // layers move with the camera by their depth (z 6, 4, 2 over a smoothing of 10), so the farther ones seem to move less.
    [Fact]
    public void Camera_FollowsWithLookAhead_FindsANewPlayer_LayersMoveByDepth()
    {
        Round(0);
        Calm();
        Transform cam = Camera.main.transform, player = Play.Find("Player").transform;
        Play.Then("wait 1");
        Assert.Equal(player.position.x, cam.position.x, 1);
        Assert.Equal(player.position.y, cam.position.y, 1);
        Assert.Equal(-10f, cam.position.z, 3);
        Play.Then("press Ui/GUI user Controlls/Right_Button", "wait 0.5");
        Assert.True(player.position.x > 3f);
        Assert.True(cam.position.x > player.position.x + 1f);
        Play.Then("release Ui/GUI user Controlls/Right_Button");
        Object.Destroy(player.gameObject);
        Play.Then("wait 0.5");
        Vector3 held = cam.position;
        Play.Then("wait 0.5");
        Assert.Equal(held, cam.position);
        new GameObject("Player").transform.position = new Vector3(-20f, 5f, 0f);
        Play.Then("wait 2");
        Assert.InRange(cam.position.x, -20f, -17f);   // the look-ahead left from the walk fades at 0.5 a second
        Assert.Equal(5f, cam.position.y, 1);
        for (int i = 0; i < 3; i++)
            Assert.Equal(cam.position.x * (6f - 2f * i) / 10f, Play.Find("Background/Layer " + (i + 1)).transform.position.x, 2);
    }

    // Damage lowers health, shows the amount as a floating number for 2/3 s and shortens the bar; none for 0.
    [Fact]
    public void Health_TakesDamage_WithAFloatingNumber()
    {
        Round(0);
        Calm();
        Player_Health p = Body("Player");
        Transform bar = Play.Find("Player/Health").transform;
        p.Decrease_Health(3.6f);
        Assert.Equal(6.4f, p.playerHealth, 3);
        Assert.Equal(0.64f, Play.Get<Image>("Player/Health/Life").fillAmount, 3);
        Transform number = bar.GetChild(1);
        Assert.Equal("3", number.GetComponent<Text>().text);
        p.Decrease_Health(0f);
        Assert.Equal(2, bar.childCount);
        Play.Then("wait 0.7");
        Assert.Equal(1, bar.childCount);
        Assert.Equal(6.4f, p.playerHealth, 3);
    }

    // In multiplayer: perks (regeneration 1.4 times, damage divided by 1.3), regeneration toward 100 in mode 1, sword hits.
    [Fact]
    public void Health_InMultiplayer_RegeneratesWithPerks_AndTakesSwordHits()
    {
        Play.From("tap Ui/Canvas/Main/Multiplayer", "tap Ui/Canvas/Multiplayer/Mode1", "tap Ui/Canvas/Multiplayer/Perks", "tap Ui/Canvas/Perks/Perk2",
            "tap Ui/Canvas/Perks/Perk3", "tap Ui/Canvas/Perks/Done", "tap Ui/Canvas/Multiplayer/Host", "click Ui/Canvas/Host/CreateHost", "wait 0.2");
        Player_Health p = Body("Player");
        Assert.Equal(100f, p.playerHealth);
        p.Decrease_Health(13f);
        Assert.Equal(90f, p.playerHealth, 3);
        Assert.Equal(0.9f, Play.Get<Image>("Player/Health/Life").fillAmount, 3);
        Play.Then("wait 2");
        Assert.Equal(90.7f, p.playerHealth, 1);
        p.player_hit_sword = true;
        Play.Then("wait 0.02");
        Assert.False(p.player_hit_sword);
        Assert.Equal(89.7f, p.playerHealth, 1);
        Assert.Equal("1", Play.Find("Player/Health").transform.GetChild(1).GetComponent<Text>().text);
    }

    // Two Health perks: 1.4 times each, the same health at the spawn and after a respawn.
    [Fact]
    public void TwoHealthPerks_GiveTheSameHealthAtSpawnAndRespawn()
    {
        Play.From("tap Ui/Canvas/Main/Multiplayer", "tap Ui/Canvas/Multiplayer/Perks", "tap Ui/Canvas/Perks/Perk1", "tap Ui/Canvas/Perks/Perk1",
            "tap Ui/Canvas/Perks/Done", "tap Ui/Canvas/Multiplayer/Host", "click Ui/Canvas/Host/CreateHost", "wait 0.2");
        Player_Health p = Body("Player");
        Assert.Equal(19.6f, p.playerHealth, 3);
        p.Decrease_Health(30f);
        Play.Then("wait 0.1");
        Assert.Equal(19.6f, p.playerHealth, 3);
    }

    // The flash screen's alpha is the time left of the flash.
    [Fact]
    public void FlashScreen_Fades()
    {
        Round(0);
        Image flash = Play.Get<Image>("Ui/Canvas/Flash");
        Play.Get<UpdateFlashScreen>("Ui/Canvas/Flash").setvalue(2f);
        Play.Then("wait 1.5");
        Assert.Equal(0.5f, flash.color.a, 1);
        Play.Then("wait 1");
        Assert.InRange(flash.color.a, 0f, 0.05f);
    }
}
