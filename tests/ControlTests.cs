using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>The controls: moving with buttons and the stick, aiming and shooting, the sword, and TouchLogic's dispatch.</summary>
public class ControlTests
{
    const string G = "Ui/GUI user Controlls/", Weapon = "Ui/Canvas/Weapon Select/Weapon ";
    static readonly string[] Sticks = { "tap Ui/Canvas/Main/Options", "tap Ui/Canvas/Options/Controls", "tap Ui/Canvas/Controls/Sticks", "tap Ui/Canvas/Controls/Done", "tap Ui/Canvas/Options/Done" };

    // A single-player stage reached from the menu; the enemies are parked out of the way with their scripts off
    // (health and blades kept) and no shot is in flight, so only the player's own controls act.
    static GameObject[] Stage(bool sticks = false)
    {
        Random.InitState(1);
        Play.From((sticks ? Sticks : new string[0]).Concat(new[] { "tap Ui/Canvas/Main/SinglePlayer", "scene Stage" }).ToArray());
        GameObject[] enemies = Object.FindObjectsOfType<Enemy_Movement_AI>().Select(e => e.transform.parent.gameObject).ToArray();
        for (int i = 0; i < enemies.Length; i++)
        {
            foreach (MonoBehaviour m in enemies[i].GetComponentsInChildren<MonoBehaviour>(true))
                if (!(m is Player_Health || m is animatorcontroller || m is ShowWhen || m is SwordHit_E)) m.enabled = false;
            enemies[i].transform.position = new Vector3(-40f - 10f * i, 30f, 0f);
        }
        foreach (Rigidbody2D r in Shots()) Object.DestroyImmediate(r.gameObject);
        Play.Then("wait 0.5");   // the camera settles on the player
        return enemies;
    }

    static GameObject Player { get { return Play.Find("Player"); } }
    static GameObject Body { get { return Play.Find("Player/Player_Body"); } }
    static Vector2 Velocity { get { return Player.GetComponent<Rigidbody2D>().velocity; } }
    static Animator Anim { get { return Body.GetComponent<Animator>(); } }
    static float Health(GameObject character) { return character.GetComponentInChildren<Player_Health>().playerHealth; }
    static List<Rigidbody2D> Shots() { return Object.FindObjectsOfType<Rigidbody2D>().Where(r => r.GetComponent<Bullet_Hit>() || r.GetComponent<Grenade_hit_and_blast>()).ToList(); }
    static int Increments(string id) { int n; PlayGamesPlatform.Instance.Increments.TryGetValue(id, out n); return n; }
    static void Place(GameObject g, float x, float y) { g.transform.position = new Vector3(x, y, 0f); g.GetComponent<Rigidbody2D>().velocity = Vector2.zero; }
    // The player at a point, its ground and ceiling checks brought up to date there.
    static void Put(float x, float y) { Place(Player, x, y); Play.Then("wait 0.05"); }

    // The screen point of a world point, through the main camera.
    static string Touch(Vector3 w)
    {
        Camera c = Camera.main;
        float k = c.orthographicSize / (c.pixelHeight / 2f);
        return "touch " + ((w.x - c.transform.position.x) / k + c.pixelWidth / 2f) + " " + ((w.y - c.transform.position.y) / k + c.pixelHeight / 2f);
    }

    // The shots that a touch and its release fire.
    static List<Rigidbody2D> Fire(string touch)
    {
        List<Rigidbody2D> before = Shots();
        Play.Then(touch, "lift");
        return Shots().Except(before).ToList();
    }

    // Left and Right move at 10 and turn the art and the speed parameter, the held button grows 1.4 times,
    // Jump leaves the ground; the sticks are gone with Analogue 0.
    [Fact]
    public void Buttons_MoveTurnTheArtAndJump()
    {
        Stage();
        Assert.Null(GameObject.Find(G + "Joystick/Movement"));
        Play.Then("press " + G + "Left_Button");
        Assert.Equal(new Vector2(-10f, 0f), Velocity);
        Assert.Equal(-1f, Body.transform.localScale.x);
        Assert.Equal(-1f, Body.GetComponent<animatorcontroller>().artscalecach.x);
        Assert.Equal(-1f, Anim.GetFloat("speed"));
        Assert.Equal(1.4f, Play.Find(G + "Left_Button").transform.localScale.x, 4);
        Play.Then("release " + G + "Left_Button");
        Assert.Equal(0f, Velocity.x);
        Assert.Equal(1f, Play.Find(G + "Left_Button").transform.localScale.x, 4);
        Play.Then("press " + G + "Right_Button");
        Assert.Equal(10f, Velocity.x);
        Assert.Equal(1f, Body.GetComponent<animatorcontroller>().artscalecach.x);
        Assert.Equal(1f, Anim.GetFloat("speed"));
        Play.Then("release " + G + "Right_Button", "tap " + G + "Jump_Button");
        Assert.True(Velocity.y > 0f);
        Assert.False(Anim.GetBool("isgrounded"));
    }

    // A jump rises about 4.5 and lands within a second; Jump works only from the floor, in the air it is ignored.
    [Fact]
    public void Jump_RisesLands_OnlyFromTheFloor()
    {
        Stage();
        Put(-15f, -1f);   // open sky
        Play.Then("tap " + G + "Jump_Button", "wait 0.4");
        Assert.InRange(Player.transform.position.y, 3f, 4f);
        Play.Then("tap " + G + "Jump_Button", "wait 0.5");
        Assert.Equal(-0.99f, Player.transform.position.y, 3);
        Assert.True(Anim.GetBool("isgrounded"));
        Play.Then("tap " + G + "Jump_Button", "wait 0.4");
        Assert.InRange(Player.transform.position.y, 3f, 4f);
    }

    // Under a platform a standing player cannot walk and cannot stand up once crouched; in the open Crouch toggles.
    // The level has no ceiling that low over the floor, so the player is held at its height under the platform.
    [Theory]
    [InlineData(0f, true)]
    [InlineData(-1f, false)]
    public void Crouch_StandingUpNeedsAClearCeiling(float y, bool ceiling)
    {
        Stage();
        if (ceiling) Player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
        Put(-7f, y);
        Play.Then("press " + G + "Right_Button");
        Assert.Equal(ceiling ? 0f : 10f, Velocity.x);
        Play.Then("release " + G + "Right_Button", "tap " + G + "Crouch_Button");
        Assert.True(Anim.GetBool("iscrouching"));
        Play.Then("press " + G + "Right_Button");
        Assert.Equal(10f, Velocity.x);
        Play.Then("release " + G + "Right_Button", "tap " + G + "Crouch_Button");
        Assert.Equal(ceiling, Anim.GetBool("iscrouching"));
    }

    // With Analogue 1 the buttons are gone; the stick's x moves, up jumps, down crouches, release stops and stands.
    [Fact]
    public void Stick_MovesJumpsCrouchesAndReleaseStops()
    {
        Stage(true);
        Assert.Null(GameObject.Find(G + "Left_Button"));
        Put(14f, -1f);
        Play.Then("touch 110 260", "move 200 260");   // the centre of the stick, then its right edge
        Assert.Equal(10f, Velocity.x, 3);
        Play.Then("move 65 260");
        Assert.Equal(-5f, Velocity.x, 3);
        Play.Then("move 110 170");
        Assert.True(Anim.GetBool("iscrouching"));
        Play.Then("move 110 350");
        Assert.Equal(21f, Velocity.y);
        Play.Then("lift");
        Assert.Equal(0f, Velocity.x);
        Assert.False(Anim.GetBool("iscrouching"));
        Assert.Equal(Vector2.zero, Play.Get<RectTransform>(G + "Joystick/Movement/Knob").anchoredPosition);
    }

    // The stick's vertical dead zone is 0.3 each way (a knob 90 px from the centre is 1).
    [Theory]
    [InlineData(18f, false, false)]
    [InlineData(36f, true, false)]
    [InlineData(-18f, false, false)]
    [InlineData(-36f, false, true)]
    public void Stick_DeadZone(float dy, bool jumps, bool crouches)
    {
        Stage(true);
        Put(14f, -1f);
        Play.Then("touch 110 260", "move 110 " + (260f + dy));
        Assert.Equal(jumps ? 21f : 0f, Velocity.y);
        Assert.Equal(crouches, Anim.GetBool("iscrouching"));
    }

    // A tap on a menu button changes the screen; a finger on a button neither aims nor fires; a touch on the open
    // screen aims the gun while held and fires once on release.
    [Fact]
    public void Touches_ReachTheirControls()
    {
        Play.From("tap Ui/Canvas/Main/SinglePlayer");
        Assert.Equal(1, Play.Get<Animator>("Ui").GetInteger("UI"));
        Stage();
        Transform gun = Body.transform.GetChild(2);
        Play.Then("press " + G + "Left_Button", "press " + G + "Crouch_Button");
        Assert.Equal(Quaternion.identity, gun.rotation);
        Play.Then("release " + G + "Left_Button", "release " + G + "Crouch_Button");
        Assert.Empty(Shots());
        Play.Then("touch 900 560");
        Assert.NotEqual(Quaternion.identity, gun.rotation);
        Assert.Empty(Shots());
        Play.Then("lift");
        Assert.Single(Shots());
        List<Rigidbody2D> before = Shots();
        Play.Then("wait 0.5", "touch 900 560", "touch 300 200 1", "lift");   // a second finger takes neither the aim nor the shot
        Assert.Single(Shots().Except(before));
    }

    // The gun turns to the touch on either side of either facing; the shot flies at the touch point,
    // and the gun stays where it is.
    [Theory]
    [InlineData("Right_Button", 5f, 1f)]
    [InlineData("Right_Button", -5f, -1f)]
    [InlineData("Left_Button", 5f, -1f)]
    [InlineData("Left_Button", -5f, 1f)]
    public void Gun_FiresAtTheTouchWhicheverWayTheArtFaces(string face, float dx, float gunScale)
    {
        Stage();
        Play.Then("tap " + G + face, "wait 0.5");
        Transform gun = Body.transform.GetChild(2);
        Vector3 target = gun.position + new Vector3(dx, 1.5f, 0f);
        Rigidbody2D shot = Fire(Touch(target)).Single();
        Assert.Equal(gunScale, gun.localScale.x);
        Assert.True(Vector3.Angle(shot.velocity, target - gun.position) < 1f, "shot " + shot.velocity);
        Assert.Equal(new Vector3(0f, 1f, 0f), gun.localPosition);
    }

    // Each gun's projectiles, count, damage by Selected Weapon and achievement (all five tiers step by one).
    [Theory]
    [InlineData(1, 1, 7f, "RIFLE")]
    [InlineData(2, 1, 4f, "PISTOL")]
    [InlineData(3, 1, 0f, "GRENADELAUNCHER")]
    [InlineData(4, 1, 0f, "ROCKETLAUNCHER")]
    [InlineData(5, 3, 4f, "SHOTGUN")]
    public void Guns_ProjectilesDamageAndAchievement(int weapon, int count, float damage, string achievement)
    {
        Stage();
        Play.Then("tap " + G + "Weapon_Select_Button", "tap " + Weapon + weapon);
        string[] tiers = { "APPRENTICE", "TRAINEE", "ROOKIE", "EXPERT", "MASTER" };
        int[] before = tiers.Select(t => Increments("ACHIEVEMENT_" + achievement + "_" + t + "_ID")).ToArray();
        List<Rigidbody2D> shots = Fire("touch 1000 500");
        Assert.Equal(count, shots.Count);
        foreach (Rigidbody2D s in shots)
            if (damage > 0f) Assert.Equal(damage, s.GetComponent<Bullet_Hit>().decrease_amount);
            else Assert.Equal("Player", s.GetComponent<Grenade_hit_and_blast>().Player);
        Assert.Equal(count, shots.Select(s => s.velocity).Distinct().Count());
        for (int i = 0; i < tiers.Length; i++) Assert.Equal(before[i] + 1, Increments("ACHIEVEMENT_" + achievement + "_" + tiers[i] + "_ID"));
    }

    // A second release within shootDelay fires nothing; after it, the gun fires again.
    [Fact]
    public void Gun_Cooldown()
    {
        Stage();
        Play.Then("tap " + G + "Weapon_Select_Button", "tap " + Weapon + 5);
        float delay = Body.transform.GetChild(6).GetComponent<ShootBullet>().shootDelay;
        Assert.Equal(3, Fire("touch 1000 500").Count);
        Play.Then("wait " + (delay - 0.1f));
        Assert.Empty(Fire("touch 1000 500"));
        Play.Then("wait 0.1");
        Assert.Equal(3, Fire("touch 1000 500").Count);
    }

    // The aim stick turns the gun inside its rim without firing and fires past the rim, along the stick.
    [Fact]
    public void AimStick_AimsInsideTheRimFiresPastIt()
    {
        Stage(true);
        Put(14f, -1f);
        Transform gun = Body.transform.GetChild(2);
        Play.Then("touch 1170 260", "move 1250 300");
        Assert.NotEqual(Quaternion.identity, gun.rotation);
        Assert.Empty(Shots());
        Play.Then("move 1275 320");   // (1.17, 0.67) from the stick's centre
        Rigidbody2D shot = Shots().Single();
        Assert.True(Vector3.Angle(shot.velocity, new Vector2(1.167f, 0.667f)) < 1f, "shot " + shot.velocity);
        Play.Then("lift");
        Assert.Single(Shots());
    }

    // The player's bullet hurts the enemy it hits by its damage and leaves blood.
    [Fact]
    public void Bullet_HurtsTheEnemyItHits()
    {
        GameObject enemy = Stage()[0];
        Vector3 p = Body.transform.position;
        Place(enemy, p.x + 4f, p.y + 1f);
        Fire(Touch(enemy.transform.position));
        Play.Then("wait 0.3");
        Assert.Equal(3f, Health(enemy));
        Assert.Empty(Shots());
        Assert.NotNull(GameObject.Find("Blood(Clone)"));
    }

    // A bullet passes through the character it was fired by (it then ignores it) and hurts any other.
    [Theory]
    [InlineData("Player", 10f)]
    [InlineData("Enemy", 6f)]
    public void Bullet_PassesThroughItsShooter(string shooter, float health)
    {
        Stage();
        var bullet = (GameObject)Object.Instantiate(Prefabs.Bullet, Body.transform.position + Vector3.up, Quaternion.identity);
        bullet.GetComponent<Bullet_Hit>().Player = shooter;
        Play.Then("wait 0.1");
        Assert.Equal(health, Health(Player));
        Assert.Equal(shooter == "Player", bullet != null);
    }

    // A blast hurts (int)(10 (1 - d/4) + 2) within 4 units of its centre and pushes away, harder when closer
    // (a fixed 10 up from below); a pushed player cannot walk for 0.7 (1 - d/4) s; the pushed come back down.
    [Fact]
    public void Grenade_BlastFallsOffAndPushes()
    {
        GameObject[] enemies = Stage();
        Place(enemies[0], 7.8f, 2.51f);  // on the right platform, 1.8 from the blast on it at (6, 2.5): d 0.45
        Place(Player, 5f, -0.99f);       // on the floor below it, 3.64: d 0.909
        Place(enemies[1], 10.2f, 2.51f); // 4.2: out of reach, though its box is inside
        var grenade = (GameObject)Object.Instantiate(Prefabs.Grenade, new Vector3(6f, 2.54f, 0f), Quaternion.identity);   // just touching the platform
        grenade.GetComponent<Grenade_hit_and_blast>().Player = "Player";
        Play.Then("wait 0.05");
        Assert.Null(GameObject.Find("Grenade(Clone)"));
        Assert.True(Vector3.Distance(new Vector3(6f, 2.5f, 0f), GameObject.Find("Blast(Clone)").transform.position) < 0.01f);
        Assert.Equal(3f, Health(enemies[0]));
        Assert.Equal(11f, enemies[0].GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.InRange(enemies[0].GetComponent<Rigidbody2D>().velocity.y, 18f, 20f);
        Assert.Equal(8f, Health(Player));
        Assert.Equal(-15f, Velocity.x, 3);
        Assert.InRange(Velocity.y, 9f, 10f);
        Assert.Equal(10f, Health(enemies[1]));
        Assert.Equal(0f, enemies[1].GetComponent<Rigidbody2D>().velocity.x);
        Play.Then("wait 0.1");
        Assert.Equal(0f, Velocity.x);
        Play.Then("wait 1");
        Assert.Equal(-0.99f, Player.transform.position.y, 3);
        Assert.Equal(-0.99f, enemies[0].transform.position.y, 3);   // off the platform's end, down on the floor
    }

    // The sword is chosen on the weapon screen, turns to the touch and takes 1 health a frame from a layer-10
    // body along it; turned the other way it leaves it alone.
    [Fact]
    public void Sword_AimsAndCutsEachFrame()
    {
        GameObject enemy = Stage()[0];
        Play.Then("tap " + G + "Weapon_Select_Button", "tap " + Weapon + 6);
        Transform sword = Body.transform.GetChild(7);
        Assert.True(sword.gameObject.activeInHierarchy);
        Play.Then("touch 1000 360");
        Assert.Equal(1f, sword.localScale.x);
        Vector3 p = Body.transform.position;
        Place(enemy, p.x + 1.2f, p.y);
        for (int i = 0; i < 3; i++) EngineHost.Frame();
        Assert.Equal(7f, Health(enemy));
        Play.Then("move 300 360");
        Assert.Equal(-1f, sword.localScale.x);
        float h = Health(enemy);
        Play.Then("wait 0.1");
        Assert.Equal(h, Health(enemy));
    }

    // The blade's four cases of facing and aim (the art turned left as well), and aiming away.
    [Theory]
    [InlineData("Right_Button", -1.2f, 300, true)]
    [InlineData("Left_Button", 1.2f, 1000, true)]
    [InlineData("Left_Button", -1.2f, 300, true)]
    [InlineData("Left_Button", -1.2f, 1000, false)]
    public void Sword_CutsAlongTheBladeWhicheverWayTheArtFaces(string face, float dx, int touchX, bool hurt)
    {
        GameObject enemy = Stage()[0];
        Play.Then("tap " + G + "Weapon_Select_Button", "tap " + Weapon + 6, "tap " + G + face, "touch " + touchX + " 360");
        Vector3 p = Body.transform.position;
        Place(enemy, p.x + dx, p.y);
        for (int i = 0; i < 3; i++) EngineHost.Frame();
        Assert.Equal(hurt ? 7f : 10f, Health(enemy));
    }

    // The sword achievement is reported once game time passes 10 s, not before.
    [Fact]
    public void Sword_AchievementEveryTenSeconds()
    {
        Stage();
        Play.Then("tap " + G + "Weapon_Select_Button", "tap " + Weapon + 6);
        int before = Increments("ACHIEVEMENT_SWORD_APPRENTICE_ID");
        Play.Then("wait " + (9.9f - Time.time));
        Assert.Equal(before, Increments("ACHIEVEMENT_SWORD_APPRENTICE_ID"));
        Play.Then("wait 0.3");
        Assert.Equal(before + 1, Increments("ACHIEVEMENT_SWORD_APPRENTICE_ID"));
    }

    // An enemy's blade takes 1 health from a layer-8 body along it at most once each 0.1 s, facing either way,
    // and stays where it is.
    [Theory]
    [InlineData(1f)]
    [InlineData(-1f)]
    public void EnemySword_CutsPlayersEveryTenthOfASecond(float walk)
    {
        GameObject enemy = Stage()[0];
        enemy.GetComponent<Animator>().SetInteger("Selected Weapon", 6);
        enemy.GetComponentInChildren<animatorcontroller>().updatespeed(walk);
        Play.Then("wait 0.05");
        float face = enemy.GetComponentInChildren<animatorcontroller>().artscalecach.x;
        Vector3 p = Body.transform.position;
        Place(enemy, p.x - 1.2f * face, p.y);
        var cuts = new List<float>();
        for (float h = Health(Player); Time.time < 2f && cuts.Count < 5; EngineHost.Frame())
            if (Health(Player) != h) { cuts.Add(Time.time); Assert.Equal(h - 1f, Health(Player)); h = Health(Player); }
        Assert.Equal(5, cuts.Count);
        for (int i = 1; i < cuts.Count; i++) Assert.InRange(cuts[i] - cuts[i - 1], 0.099f, 0.15f);
        Assert.Equal(walk, face);
        Assert.Equal(new Vector3(0f, 1f, 0f), enemy.GetComponentInChildren<SwordHit_E>(true).transform.localPosition);
    }
}
