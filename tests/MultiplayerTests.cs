/*
 * Drives the multiplayer game through scripted steps given to Play, such as taps, key presses,
 * touches, waits and scene loads, then checks the network manager, the synced player, the HUD text
 * and the UI animator's flags. Host builds the step list that opens a hosted stage in a chosen
 * mode, and most tests begin with it. Tests that must set PlayerPrefs or the random seed first run
 * the Multiplayer tap alone, set them, then replay Host without its first step. Other adds a
 * second player object on the host's side, either a clone of the host's own player or a new
 * registering one, so sync, combat and results can be checked on one machine. P, GM and Ui look
 * their objects up again on every read, so a value read after a scene load refers to the objects
 * present then.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

/// <summary>Hosting and joining, the MP player, combat, modes and perks.</summary>
public class MultiplayerTests
{
    /// <summary>
    /// Gui ends in a slash so a HUD button name can be appended; List ends in "Player-" so a row
    /// number is appended, as List + 1 gives the result list's first row.
    /// </summary>
    const string Gui = "Ui/GUI user Controlls/", List = "Ui/Canvas/Result_M/List/List-Content/Player-";

    // From the start: the multiplayer menu, a mode, Create Host; the stage with the host's player.
    static string[] Host(int mode = 0, params string[] before)
    {
        // The mode number is appended to the button name, so Host(2) taps Mode2; the before steps
        // run after the mode tap and before Host. The first element is the Multiplayer tap, which
        // callers drop with Skip(1) when they have already tapped it.
        return new[] { "tap Ui/Canvas/Main/Multiplayer", "tap Ui/Canvas/Multiplayer/Mode" + mode }.Concat(before)
            .Concat(new[] { "tap Ui/Canvas/Multiplayer/Host", "tap Ui/Canvas/Host/CreateHost", "wait 0.1" }).ToArray();
    }

    /// <summary>
    /// Looked up by the path "Player" on each read; once the host stops, Play.Find("Player") throws
    /// ArgumentException, which tests use to show the player is gone.
    /// </summary>
    static Player_SyncController P { get { return Play.Get<Player_SyncController>("Player"); } }
    /// <summary>
    /// GetComponentInChildren also checks the root's own object, so this works whether it is given
    /// the player or a component on it.
    /// </summary>
    static Player_Health Health(Component root) { return root.GetComponentInChildren<Player_Health>(); }
    /// <summary>
    /// FindObjectOfType returns null when no Game_Manager is in the scene.
    /// </summary>
    static Game_Manager GM { get { return Object.FindObjectOfType<Game_Manager>(); } }
    static Animator Ui { get { return Play.Get<Animator>("Ui"); } }
    static string Text(string path) { return Play.Get<Text>(path).text; }

    // What the host holds of another machine's player: a copy of the host's own (same personal_no), or a new player that registers.
    static Player_SyncController Other(bool copyOfHost, float x)
    {
        // A copy clones the host's live player, so it keeps the same personal_no; otherwise the
        // PlayerM prefab is used. The x position keeps the new object apart from the host's
        // player.
        var g = (GameObject)Object.Instantiate(copyOfHost ? P.gameObject : Prefabs.PlayerM, new Vector3(x, 0f, 0f), Quaternion.identity);
        // includeInactive true reaches disabled children as well; these flags differ from the
        // (false, true, true) given to the joined client's own player further down.
        foreach (NetworkBehaviour nb in g.GetComponentsInChildren<NetworkBehaviour>(true)) nb.SetNetworkRole(true, true, false);
        var s = g.GetComponent<Player_SyncController>();
        // Only a new player registers; the kill test shows this makes it personal_no 2 and adds
        // "Player 2" to the name list.
        if (!copyOfHost) s.CmdRegister();
        // Gives the registration and first sync time to run before the caller inspects the object.
        Play.Then("wait 0.05");
        return s;
    }

    [Fact]
    public void CreateHost_StartsOn7777_BackStopsIt_JoinAimsAtTheTypedAddress()
    {
        Play.From(Host());
        var m = NetworkManager.singleton;
        Assert.True(m.isNetworkActive && NetworkServer.active && NetworkClient.active);
        Assert.Equal(7777, m.networkPort);
        // Social.Active is cast to the local platform so the recorded progress can be read back by
        // achievement id.
        Assert.Equal(100.0, ((UnityEngine.SocialPlatforms.Local)Social.Active).Progress["ACHIEVEMENT_HOST_ID"]);
        Assert.True(P.isLocalPlayer && P.isServer);
        Play.Then("key Escape", "wait 0.1");
        Assert.False(m.isNetworkActive || NetworkServer.active);
        Assert.Equal("new", EngineHost.ActiveScene);
        Assert.Throws<System.ArgumentException>(() => Play.Find("Player"));

        Play.Then("tap Ui/Canvas/Main/Multiplayer", "tap Ui/Canvas/Multiplayer/Join", "type Ui/Canvas/Join/Address 127.0.0.1", "tap Ui/Canvas/Join/Join");
        Assert.Equal("127.0.0.1", PlayerPrefs.GetString("Host_IP"));
        Assert.True(NetworkClient.active && !NetworkServer.active);
        Assert.Equal("127.0.0.1", m.client.serverIp);
        Assert.Equal(7777, m.client.serverPort);
    }

    /// <summary>
    /// Key C starts a client, H a host, S a server and X stops; a start key does nothing while
    /// something runs, and X does nothing to a lone client.
    /// </summary>
    [Fact]
    public void HudKeys_StartOnlyWhileNothingRuns_XStopsOnlyAHost()
    {
        // X with nothing running changes nothing, so only C's client is up afterwards.
        Play.From("tap Ui/Canvas/Main/Multiplayer", "key X", "key C");
        Assert.True(NetworkClient.active && !NetworkServer.active);
        Play.Then("key H", "key S", "key X");   // a client runs: no host, no server, nothing to stop
        Assert.True(NetworkClient.active && !NetworkServer.active);
        Assert.Equal("new", EngineHost.ActiveScene);

        Play.From("tap Ui/Canvas/Main/Multiplayer", "key H", "wait 0.1", "key C", "key S");
        Assert.True(P.isLocalPlayer && NetworkServer.active);
        // The C pressed while the host runs does not replace the host's own client, which points
        // at localhost.
        Assert.Equal("localhost", NetworkManager.singleton.client.serverIp);
        Play.Then("key X", "wait 0.1");
        Assert.False(NetworkManager.singleton.isNetworkActive);
        Assert.Equal("new", EngineHost.ActiveScene);
        Play.Then("tap Ui/Canvas/Main/Multiplayer", "tap Ui/Canvas/Multiplayer/Lan", "click Ui/Canvas/Lan/StartHost", "wait 0.1");
        Assert.True(P.isLocalPlayer && NetworkServer.active);
        // Once X has stopped the Lan host, S brings up a server with no client.
        Play.Then("key X", "wait 0.1", "key S");
        Assert.True(NetworkServer.active && !NetworkClient.active);
    }

    // The menus hold the manager that CreateHost and ClientConnect find; the older LAN screen had none, and FinalClientStart made it.
    [Fact]
    public void FinalClientStart_SpawnsAManagerWithTheSavedAddress()
    {
        // Done on the Join screen saves the typed address without joining; StartClient reads it
        // later.
        Play.From("tap Ui/Canvas/Main/Multiplayer", "tap Ui/Canvas/Multiplayer/Join", "type Ui/Canvas/Join/Address 127.0.0.1",
            "tap Ui/Canvas/Join/Done", "tap Ui/Canvas/Multiplayer/Lan");
        // With the menus' manager removed, StartClient creates its own, found as
        // NetworkManager(Clone).
        Object.Destroy(Play.Find("NetworkManager"));
        Play.Then("tap Ui/Canvas/Lan/StartClient");
        var m = Play.Get<NetworkManager>("NetworkManager(Clone)");
        Assert.Equal("127.0.0.1", m.networkAddress);
        Assert.False(m.isNetworkActive);   // no client is started here
        Play.Then("key C");
        Assert.Equal("127.0.0.1", m.client.serverIp);
    }

    [Fact]
    public void HostsPlayer_IsNamedLinkedRegistered_AndMovesWithTheButtons()
    {
        Play.From("tap Ui/Canvas/Main/Multiplayer");
        // Set after the Multiplayer tap and before hosting, so the new player reads character 2,
        // which the checks below expect as animator Panda 1.
        PlayerPrefs.SetInt("Character", 2);
        Play.Then(Host().Skip(1).ToArray());
        Player_SyncController p = P;
        // The host's player is number 1, and each per-player list holds a single entry for it.
        Assert.Equal(1, p.personal_no);
        Assert.Equal(new[] { "Player 1" }, p.name.ToArray());
        Assert.Equal(new[] { 0 }, p.kill.ToArray());
        Assert.Equal(new[] { 0 }, p.death.ToArray());
        Assert.Equal(2, p.characterSelectionNo);
        Assert.Equal("Panda 1", Play.Get<Animator>("Player/Player_Body").runtimeAnimatorController.name);
        Assert.Throws<System.ArgumentException>(() => Play.Find(Gui + "Perk_1"));   // linked, and gone with no throwable chosen

        // Held for 0.5 s from the origin, the player ends near x = 5, about 10 units a second, and
        // the camera follows past x = 2.
        Play.Then("press " + Gui + "Right_Button", "wait 0.5");
        Assert.InRange(p.transform.position.x, 4.5f, 5.5f);
        Assert.Equal(1f, p.hinput);
        Assert.True(Camera.main.transform.position.x > 2f);
        // After release hinput drops to 0, the crouch flag stays set and the jump leaves the
        // ground with upward velocity.
        Play.Then("release " + Gui + "Right_Button", "tap " + Gui + "Crouch_Button", "tap " + Gui + "Jump_Button");
        Assert.Equal(0f, p.hinput);
        Assert.True(p.iscrouching);
        Assert.True(p.GetComponent<Rigidbody2D>().velocity.y > 0f);
        Assert.False(p.isgrounded);
    }

    // The stand-in's client reaches no server: the test does the server's part, the online scene and then the client's own player.
    [Fact]
    public void JoinedClientsPlayer_LinksItselfInStart_AndWaitsForTheHostsClock()
    {
        Play.From("tap Ui/Canvas/Main/Multiplayer", "tap Ui/Canvas/Multiplayer/Join", "type Ui/Canvas/Join/Address 127.0.0.1", "tap Ui/Canvas/Join/Join");
        // Declared before it is assigned so the lambda can unsubscribe itself and run only on the
        // next scene load.
        System.Action<string> spawn = null;
        spawn = s =>
        {
            EngineHost.SceneLoaded -= spawn;
            var g = (GameObject)Object.Instantiate(Prefabs.PlayerM);
            // These flags give the object a client-side local role, as the isLocalPlayer and
            // !isServer checks below confirm.
            foreach (NetworkBehaviour nb in g.GetComponentsInChildren<NetworkBehaviour>(true)) nb.SetNetworkRole(false, true, true);
        };
        EngineHost.SceneLoaded += spawn;
        // After two seconds the player has linked and numbered itself 1, and the score shows 5:00
        // rather than a running clock.
        Play.Then("scene Stage", "wait 2");
        Assert.True(P.isLocalPlayer && !P.isServer);
        Assert.Equal(1, P.personal_no);
        Assert.Equal("5:00", Text("Ui/Canvas/Score/Score"));
        Play.Then("press " + Gui + "Right_Button", "wait 0.2");
        // 0.2 s of walking at about 10 units a second moves it near x = 2.
        Assert.InRange(P.transform.position.x, 1.5f, 2.5f);
    }

    [Fact]
    public void AnotherCopy_MirrorsThePosture_AndReplaysAimAndShots()
    {
        Play.From(Host());
        Player_SyncController copy = Other(true, 8f);
        // The first child is the body whose Animator shows the copy's posture: speed -1 while left
        // is held, 0 once released.
        Animator art = copy.transform.GetChild(0).GetComponent<Animator>();
        Play.Then("press " + Gui + "Left_Button", "wait 0.1", "tap " + Gui + "Crouch_Button");
        Assert.Equal(-1f, art.GetFloat("speed"));
        Assert.True(art.GetBool("iscrouching"));
        Play.Then("release " + Gui + "Left_Button");
        Assert.Equal(0f, art.GetFloat("speed"));

        // A touch away from the buttons aims the gun at that point and fires on lift.
        Play.Then("touch 900 600", "lift");
        Quaternion aim = Play.Get<Transform>("Player/Player_Body/Stickman_gun_0").rotation;
        Assert.NotEqual(Quaternion.identity, aim);
        // The copy's gun must match the host's aim to within 2 degrees.
        Assert.Equal(0f, Quaternion.Angle(aim, copy.GetComponentInChildren<ShootBullet_M>().transform.rotation), 2);
        Bullet_Hit[] shots = Object.FindObjectsOfType<Bullet_Hit>();
        Assert.Equal(2, shots.Length);   // the host's shot and its replay on the copy
        Assert.All(shots, b => { Assert.Equal(1, b.person_no); Assert.Equal(7f, b.decrease_amount); });
        Assert.Equal(new Vector3(0f, 1f, 0f), Play.Get<Transform>("Player/Player_Body/Stickman_gun_0").localPosition);   // fired facing left, the gun stays
        Play.Then("touch 900 600", "lift");   // within the 0.15 s cooldown: no shot
        Assert.Equal(2, Object.FindObjectsOfType<Bullet_Hit>().Length);
        // n is counted before the lift, so the expected +2 is the single new shot and its replay
        // on the copy.
        Play.Then("wait 0.2", "touch 900 600", "touch 300 200 1");
        int n = Object.FindObjectsOfType<Bullet_Hit>().Length;
        Play.Then("lift");   // a second finger takes neither the aim nor the shot
        Assert.Equal(n + 2, Object.FindObjectsOfType<Bullet_Hit>().Length);
    }

    // The aim stick's aim reaches the other copies, as a touch's does: the sword's (mode 3) and a throwable's.
    [Theory]
    [InlineData(3, 0, "Sword")]
    [InlineData(0, 13, "Grenade")]
    public void AimStick_SendsTheAimToTheOtherCopies(int mode, int perk, string weapon)
    {
        Play.From("tap Ui/Canvas/Main/Multiplayer");
        PlayerPrefs.SetInt("Analogue", 1); PlayerPrefs.SetInt("Perks_1", perk);
        Play.Then(Host(mode).Skip(1).ToArray());
        Player_SyncController copy = Other(true, 8f);
        if (perk != 0) Play.Then("tap " + Gui + "Perk_1");
        Play.Then("touch 1170 260", "move 1250 300");
        Transform mine = Play.Find("Player/Player_Body/" + weapon).transform, theirs = copy.transform.Find("Player_Body/" + weapon);
        Assert.NotEqual(Quaternion.identity, mine.rotation);
        Assert.Equal(0f, Quaternion.Angle(mine.rotation, theirs.rotation), 2);
        Assert.Equal(mine.localScale, theirs.localScale);
    }

    // A blast stuns the local player it pushes: walking does not cancel the push until the stun ends.
    [Fact]
    public void Blast_PushesAndStunsTheLocalPlayer()
    {
        Play.From(Host());
        // Moved to x = 5 so the grenade at x = 6 lies one unit to its right, and the blast pushes
        // the player left.
        P.transform.position = new Vector3(5f, 0f, 0f);
        var grenade = (GameObject)Object.Instantiate(Prefabs.Grenade, new Vector3(6f, -0.98f, 0f), Quaternion.identity);   // on the floor
        // Owned by number 2, not the host's player 1.
        grenade.GetComponent<Grenade_hit_and_blast>().person_no = 2;
        Play.Then("press " + Gui + "Right_Button", "wait 0.2");
        // Walking right for 0.2 s still leaves the push's -15, so the button does not override it
        // during the stun.
        Assert.Equal(-15f, P.GetComponent<Rigidbody2D>().velocity.x);
        Play.Then("wait 0.3");
        // By about 0.5 s the stun is over, and the held button gives walking speed 10 again.
        Assert.Equal(10f, P.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void KillingBullet_CountsADeath_AndCreditsItsShooter()
    {
        Play.From(Host());
        Player_SyncController two = Other(false, -3f);
        Assert.Equal(2, two.personal_no);
        Assert.Equal(new[] { "Player 1", "Player 2" }, P.name.ToArray());
        // 6 health is below one bullet's 7 damage, so a single hit kills.
        Health(P).playerHealth = 6f;
        // Fired from x = -3 toward the host on its right.
        two.GetComponentInChildren<ShootBullet_M>().shootBullet(Quaternion.identity);
        Play.Then("wait 0.3");
        Assert.Equal(new[] { 1, 0 }, P.death.ToArray());
        // Lists are indexed by personal_no - 1: death [1, 0] is one death for player 1, and kill
        // [0, 1] one kill for player 2; the host's list and player two's list agree.
        Assert.Equal(new[] { 0, 1 }, P.kill.ToArray());
        Assert.Equal(new[] { 0, 1 }, two.kill.ToArray());
        Assert.Equal(2, P.lastHit);
        Assert.Equal(10f, Health(P).playerHealth, 1);   // respawned with mode 0's health
    }

    // The other player's art facing right or left, its blade turned with it or back; it cuts the way the two point.
    [Theory]
    [InlineData(1f, 1f)]
    [InlineData(-1f, 1f)]
    [InlineData(-1f, -1f)]
    public void SwordHitsFromAnotherPlayer_Kill_AndCreditIt(float face, float blade)
    {
        Play.From(Host());
        Player_SyncController two = Other(false, -1f);
        two.GetComponentInChildren<animatorcontroller>().updatespeed(face);
        Transform sword = two.transform.Find("Player_Body/Sword");
        sword.localScale = new Vector3(blade, 1f, 1f);
        // Places two so its blade points at the host: (1, 1) gives the host's x - 1, (-1, 1) gives
        // x + 1, and (-1, -1) gives x - 1.
        two.transform.position = P.transform.position - new Vector3(face * blade, 0f, 0f);
        // Weapon 6 is the sword, the weapon mode 3 starts with.
        two.GetComponent<Animator>().SetInteger("Selected Weapon", 6);
        Play.Then("wait 0.3");   // 1 a fixed step: ten of the host's 10
        Assert.Equal(2, P.lastHit);
        Assert.Equal(new[] { 1, 0 }, P.death.ToArray());
        Assert.Equal(new[] { 0, 1 }, P.kill.ToArray());
        Assert.Equal(new Vector3(0f, 1f, 0f), sword.localPosition);   // the blade stays where it is
    }

    [Theory]
    [InlineData(0, 60, "1:00", false)]
    [InlineData(0, 119, "0:01", false)]
    [InlineData(0, 120, "0:00", true)]
    [InlineData(2, 5, "1:10", false)]
    [InlineData(2, 75, "0:00", true)]
    [InlineData(3, 12, "0:18", false)]
    public void Clients_ShowTheHostsClock_AndTheResultsAtItsEnd(int mode, int seconds, string shown, bool over)
    {
        Play.From(Host(mode));
        Assert.Equal(mode, GM.mode);
        // Given elapsed seconds directly; the score shows the time left. Mode 0 has 120 s, so 60
        // leaves 1:00 and 119 leaves 0:01. Mode 2 at 5 shows 1:10, so 75 s in all. Mode 3 at 12
        // shows 0:18, 30 less 12.
        GM.CustomUpdate(seconds);
        Assert.Equal(shown, Text("Ui/Canvas/Score/Score"));
        Assert.Equal(over, Ui.GetBool("Dead_M"));
        // At the end the first result row shows player 1's kills and deaths.
        if (over) Assert.Equal("Player 1 - 0K 0D", Text(List + 1));
    }

    [Fact]
    public void Mode0_RunsTwoMinutesFromTheStagesStart_ListsThePlayers_MainMenuMStops()
    {
        // Thirty seconds pass on the menu before hosting, yet 0:59 remains after 61 s in the
        // stage.
        Play.From(new[] { "wait 30" }.Concat(Host(0)).ToArray());
        Play.Then("wait 61");
        Assert.Equal("0:59", Text("Ui/Canvas/Score/Score"));
        Assert.Equal(61, P.TimeSync);   // sent to the clients each second
        Assert.False(Ui.GetBool("Dead_M"));
        Play.Then("wait 58");
        Assert.Equal("0:01", Text("Ui/Canvas/Score/Score"));
        Assert.False(Ui.GetBool("Dead_M"));
        Play.Then("wait 1");
        Assert.True(Ui.GetBool("Dead_M"));
        Assert.Equal("Player 1 - 0K 0D", Text(List + 1));
        // Row 2 reads Null when no second player exists.
        Assert.Equal("Null", Text(List + 2));
        Play.Then("tap Ui/Canvas/Result_M/Main_Menu_M", "wait 0.1");
        Assert.False(NetworkManager.singleton.isNetworkActive);
        Assert.Equal("new", EngineHost.ActiveScene);
    }

    [Fact]
    public void Mode1_GivesARegenerating100_EndsWithTheLastPlayerStanding()
    {
        Play.From(Host(1));
        Player_SyncController two = Other(false, -8f);
        Assert.Equal(100f, Health(P).playerHealth);
        Health(P).Decrease_Health(10f);
        Play.Then("wait 2");
        // 10 is lost, then 2 s at 0.25 a second returns 0.5, giving 90.5.
        Assert.InRange(Health(P).playerHealth, 90.4f, 90.6f);   // 0.25 a second
        // The bar's fill is health over the 100 maximum, about 0.905.
        Assert.Equal(0.905f, Play.Get<Image>("Player/Health/Life").fillAmount, 2);
        // lastHit 2 credits the kill to player 2, at index 1.
        P.lastHit = 2;
        Health(P).Decrease_Health(200f);
        Play.Then("wait 1.5");
        Assert.Equal(new[] { 0, 1 }, P.kill.ToArray());
        Assert.Throws<System.ArgumentException>(() => Play.Find("Player/Player_Body"));   // out of the match
        Assert.True(Ui.GetBool("Dead_M"));
        Assert.Equal("Player 2 - 1K 0D", Text(List + 2));
    }

    // Seed 6 puts the point on the right platform at (7, 2.5): from the host's spawn at the origin, a drop to the floor, a jump and a walk right.
    [Fact]
    public void Mode2_StandingOnThePointRunsTheCaptureClock_LeavingClearsIt()
    {
        Play.From("tap Ui/Canvas/Main/Multiplayer");
        // Seeded after the Multiplayer tap and before hosting, so the point's placement is the
        // same each run.
        UnityEngine.Random.InitState(6);
        Play.Then(Host(2).Skip(1).ToArray());
        Assert.Equal(0f, Vector3.Distance(new Vector3(7f, 2.5f, 0f), Play.Find("Access Point(Clone)").transform.position), 2);
        Play.Then("wait 0.3", "tap " + Gui + "Jump_Button", "press " + Gui + "Right_Button", "wait 0.7", "release " + Gui + "Right_Button", "wait 1.1");
        Assert.Equal(2.51f, P.transform.position.y, 3);   // landed on the platform
        Assert.True(GM.onAccessPoint);
        // About 1.1 s on the point leaves 1:14 of the mode's 75 s.
        Assert.Equal("1:14", Text("Ui/Canvas/Score/Score"));
        Play.Then("press " + Gui + "Left_Button", "wait 0.2", "release " + Gui + "Left_Button", "wait 0.1");
        Assert.False(GM.onAccessPoint);
        Assert.Equal("", Text("Ui/Canvas/Score/Score"));
        // Back on the point the clock restarts from the full time: still running after 74.2 s,
        // over once 75 s have passed.
        Play.Then("press " + Gui + "Right_Button", "wait 0.2", "release " + Gui + "Right_Button", "wait 74");
        Assert.False(Ui.GetBool("Dead_M"));
        Play.Then("wait 1.1");
        Assert.True(Ui.GetBool("Dead_M"));
    }

    [Fact]
    public void Mode3_StartsWithTheSword_PlacesABlockEvery30s_EndsAfterFive()
    {
        Play.From("tap Ui/Canvas/Main/Multiplayer");
        UnityEngine.Random.InitState(3);
        Play.Then(Host(3).Skip(1).ToArray());
        // Mode 3 starts the player with weapon 6 and disables the weapon select button.
        Assert.Equal(6, Play.Get<Weapon_Select_In_Player>("Player").selected_Weapon);
        Assert.False(Play.Get<Weapn_Select_Screen>(Gui + "Weapon_Select_Button").enabled);
        GameObject block = Play.Find("Weapon Block(Clone)");
        Assert.Equal(0f, Vector3.Distance(new Vector3(-6f, -1f, 0f), block.transform.position), 2);   // on the floor
        int weapon = block.GetComponent<Player_Pick_Weapon>().weapon_sprite.Length;   // six sprites
        // 0.55 s walking left at about 10 a second reaches the block at x = -6, which is picked
        // up; a destroyed Unity object compares false.
        Play.Then("press " + Gui + "Left_Button", "wait 0.55", "release " + Gui + "Left_Button");
        Assert.False(block);
        // The picked weapon lies between 1 and the number of block sprites.
        Assert.InRange(Play.Get<Weapon_Select_In_Player>("Player").selected_Weapon, 1, weapon);
        Play.Then("wait 30");
        Assert.NotNull(Object.FindObjectOfType<Player_Pick_Weapon>());
        // The match lasts five 30-second rounds, 150 s: not over at about 120 s, over after the
        // next 31 s.
        Play.Then("wait 89");
        Assert.False(Ui.GetBool("Dead_M"));
        Play.Then("wait 31");
        Assert.True(Ui.GetBool("Dead_M"));
    }

    [Fact]
    public void ChosenPerks_FillTheSlots_AThrowableIsUsedOnce_TheRestApply()
    {
        Play.From("tap Ui/Canvas/Main/Multiplayer", "tap Ui/Canvas/Multiplayer/Perks", "tap Ui/Canvas/Perks/Perk1", "tap Ui/Canvas/Perks/Perk5",
            "tap Ui/Canvas/Perks/Perk7", "tap Ui/Canvas/Perks/Perk13", "tap Ui/Canvas/Perks/Slot3", "tap Ui/Canvas/Perks/Perk15");
        // Picks fill slots 1, 2 and 3 in turn, so 1, 5 and 7 take them; 13 wraps into slot 1, and
        // tapping Slot3 then sends 15 to slot 3.
        Assert.Equal(new[] { 13, 5, 15 }, new[] { 1, 2, 3 }.Select(i => PlayerPrefs.GetInt("Perks_" + i)));   // the fourth pick wraps to slot 1
        Assert.Equal("Mine", Text("Ui/Canvas/Perks/Slot3/Text"));
        // Done is tapped first to leave the Perks screen, then Host runs without its Multiplayer
        // tap.
        Play.Then(Host(0).Skip(1).Prepend("tap Ui/Canvas/Perks/Done").ToArray());
        Assert.Equal(10f, Health(P).playerHealth);   // Health was replaced by Grenade
        Play.Then("press " + Gui + "Right_Button", "wait 0.1");
        Assert.Equal(13f, P.GetComponent<Rigidbody2D>().velocity.x, 2);   // Speed: 10 * 1.3
        Play.Then("release " + Gui + "Right_Button");
        // Buttons are numbered by the throwables in slot order, not by slot: 13 in slot 1 takes
        // Perk_1 and 15 in slot 3 takes Perk_2, so no Perk_3 exists.
        Assert.Throws<System.ArgumentException>(() => Play.Find(Gui + "Perk_3"));

        Player_SyncController copy = Other(true, 8f);
        Play.Then("tap " + Gui + "Perk_2");
        Assert.Equal(15, P.GetComponent<Player_SyncWeaponAndShoot>().weaponSelected);
        Play.Then("touch 900 500", "touch 300 200 1", "move 900 600", "lift");   // a second finger takes neither the aim nor the throw
        Assert.Equal(2, Object.FindObjectsOfType<mine>().Length);   // thrown, and replayed on the copy
        // Lifting the second finger afterwards throws nothing more, and both mines belong to
        // player 1.
        Play.Then("lift 1");
        Assert.All(Object.FindObjectsOfType<mine>(), x => Assert.Equal(1, x.person_no));
        // After the throw the held weapon returns to 1.
        Assert.Equal(1, P.GetComponent<Weapon_Select_In_Player>().selected_Weapon);
        Assert.Throws<System.ArgumentException>(() => Play.Find(Gui + "Perk_2"));   // once only
        Assert.NotNull(Play.Find(Gui + "Perk_1"));
    }

    [Theory]
    [InlineData(13, 0, 0, "1", 13)]
    [InlineData(12, 6, 14, "12", 12)]
    [InlineData(5, 14, 15, "12", 14)]
    [InlineData(12, 13, 15, "123", 12)]
    [InlineData(1, 2, 3, "", 0)]
    public void PerkButtons_ShowForTheThrowablesChosen(int p1, int p2, int p3, string shown, int first)
    {
        Play.From("tap Ui/Canvas/Main/Multiplayer");
        // Only throwable values get a button: (1, 2, 3) gets none, and a tap on Perk_1 selects the
        // first throwable in slot order.
        PlayerPrefs.SetInt("Perks_1", p1); PlayerPrefs.SetInt("Perks_2", p2); PlayerPrefs.SetInt("Perks_3", p3);
        Play.Then(Host().Skip(1).ToArray());
        // Builds a string of the button numbers found, such as "12" when Perk_1 and Perk_2 exist.
        Assert.Equal(shown, string.Concat("123".Where(n => GameObject.Find(Gui + "Perk_" + n) != null)));
        // With no throwable chosen there is no button to tap.
        if (first == 0) return;
        Play.Then("tap " + Gui + "Perk_1");
        Assert.Equal(first, P.GetComponent<Weapon_Select_In_Player>().selected_Weapon);
    }
}
