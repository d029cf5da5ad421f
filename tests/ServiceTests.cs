using System.Collections.Generic;
using System.Linq;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Weapon selection, Google Play, ads and scene switches, played from the start.</summary>
public class ServiceTests
{
    const string Gui = "Ui/GUI user Controlls/", Select = "Ui/Canvas/Weapon Select/";
    static PlayGamesPlatform Gpg { get { return PlayGamesPlatform.Instance; } }

    // The menus to a single-player stage: mode, stage, then play.
    static void ToSpStage(int mode, int stage = 1)
    {
        Play.From("tap Ui/Canvas/Main/SinglePlayer", "tap Ui/Canvas/SinglePlayer/Mode" + mode, "tap Ui/Canvas/SinglePlayer/Stages",
            "tap Ui/Canvas/Stages/Stage" + stage, "tap Ui/Canvas/Stages/Done", "tap Ui/Canvas/SinglePlayer/Next", "tap Ui/Canvas/Ready/Play", "wait 1");
    }

    // The menus to a hosted multiplayer stage; perks are the numbers tapped on the perk screen, in slot order.
    static void ToMpStage(int stage, params int[] perks)
    {
        Play.From("tap Ui/Canvas/Main/Multiplayer", "tap Ui/Canvas/Multiplayer/Mode1", "tap Ui/Canvas/Multiplayer/Stages",
            "tap Ui/Canvas/Stages/Stage" + stage, "tap Ui/Canvas/Stages/Done", "tap Ui/Canvas/Multiplayer/Perks");
        Play.Then(perks.Select(p => "tap Ui/Canvas/Perks/Perk" + p).ToArray());
        Play.Then("tap Ui/Canvas/Perks/Done", "tap Ui/Canvas/Multiplayer/Host", "tap Ui/Canvas/Host/CreateHost", "wait 1");
    }

    static bool Exists(string path) { return GameObject.Find(path) != null; }
    static Animator Ui() { return Play.Get<Animator>("Ui"); }
    static int Tally(string result) { return int.Parse(Play.Get<Text>("Ui/Canvas/Result/" + result).text.Split('-').Last()); }
    static int Count(string name) { return Object.FindObjectsOfType<GameObject>().Count(g => g.name == name); }

    // Runs the round frame by frame until its result shows (the SP mode 0 clock).
    static void UntilResult()
    {
        for (int i = 0; i < 130 * 60 && !Ui().GetBool("Dead"); i++) EngineHost.Frame();
        Assert.True(Ui().GetBool("Dead"));
    }

    // SP: the weapon button opens the screen, "Weapon N" puts N in use and closes it, and a shot comes from N.
    [Theory]
    [InlineData(3, "Grenade(Clone)", 1)]
    [InlineData(5, "Bullet(Clone)", 3)]
    public void WeaponScreen_SelectsTheWeaponThatThenFires(int weapon, string shot, int shots)
    {
        ToSpStage(1);
        Play.Then("tap " + Select + "Weapon " + weapon);   // the screen is closed: its buttons take no touch
        Assert.Equal(1, Play.Get<Animator>("Player").GetInteger("Selected Weapon"));
        Play.Then("tap " + Gui + "Weapon_Select_Button");
        Assert.True(Ui().GetBool("Weapon Select"));
        Assert.True(Exists(Select + "Weapon " + weapon));
        Play.Then("tap " + Select + "Weapon " + weapon);
        Assert.False(Ui().GetBool("Weapon Select"));
        Assert.False(Exists("Ui/Canvas/Weapon Select"));
        Assert.Equal(weapon, Play.Get<Weapon_Select_In_Player>("Player").selected_Weapon);
        Assert.Equal(weapon, Play.Get<Animator>("Player").GetInteger("Selected Weapon"));
        GameObject[] old = Object.FindObjectsOfType<GameObject>();   // the mistaken tap fired the rifle
        Play.Then("touch 900 400", "lift");
        GameObject[] fired = Object.FindObjectsOfType<GameObject>().Where(g => !old.Contains(g) && (g.GetComponent<Bullet_Hit>()?.Player
            ?? g.GetComponent<Grenade_hit_and_blast>()?.Player) == "Player").ToArray();   // the player's, not the enemies'
        Assert.Equal(shots, fired.Length);
        Assert.All(fired, g => Assert.Equal(shot, g.name));
        if (weapon == 5) Assert.All(fired, b => Assert.Equal(4f, b.GetComponent<Bullet_Hit>().decrease_amount));
    }

    // The sword-only mode disables the weapon button.
    [Fact]
    public void SwordMode_KeepsTheWeaponScreenShut()
    {
        ToSpStage(2);
        Play.Then("tap " + Gui + "Weapon_Select_Button");
        Assert.False(Ui().GetBool("Weapon Select"));
        Assert.False(Exists("Ui/Canvas/Weapon Select"));
    }

    // MP: a perk button takes up its throwable; one throw goes back to the weapon held before,
    // also when a second perk was taken over the first.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void PerkThrowable_UsedOnce_ThenTheWeaponReturns(bool twoPerks)
    {
        ToMpStage(1, 13, 14, 2);
        Play.Then("tap " + Gui + "Weapon_Select_Button", "tap " + Select + "Weapon 2", "tap " + Gui + "Perk_1");
        if (twoPerks) Play.Then("tap " + Gui + "Perk_2");
        int perk = twoPerks ? 14 : 13;
        var sync = Play.Get<Player_SyncWeaponAndShoot>("Player");
        Assert.Equal(perk, Play.Get<Animator>("Player").GetInteger("Selected Weapon"));
        Assert.Equal(perk, sync.weaponSelected);
        Assert.True(Exists("Player/Player_Body/" + (twoPerks ? "Stun" : "Grenade")));
        Assert.False(Exists(Gui + "Perk_1"));   // used once
        Transform control = Play.Find("Player/Player_Body/" + (twoPerks ? "Stun" : "Grenade")).transform;
        Play.Then("tap " + Gui + "Left_Button", "touch 900 400", "lift");   // thrown facing left, the control stays at the hand
        Assert.Equal(Vector3.zero, control.localPosition);
        Assert.Equal(1, Count(twoPerks ? "Flash Bomb(Clone)" : "Hand Grenade(Clone)"));
        Assert.Equal(2, Play.Get<Weapon_Select_In_Player>("Player").selected_Weapon);
        Assert.Equal(2, sync.weaponSelected);
        Assert.Equal(2, Play.Get<Animator>("Player").GetInteger("Selected Weapon"));
        Assert.True(Exists("Player/Player_Body/gun 2_0"));
    }

    // Sign-in answers not signed in (red tint); the two menu buttons open their screens.
    [Fact]
    public void GooglePlayMenu_OpensAchievementsAndLeaderboards()
    {
        Play.From();
        Assert.Same(Gpg, Social.Active);
        Assert.Equal(Color.red, Play.Get<GUITexture>("Google Play Manager").color);
        int a = Gpg.AchievementsUIShown, l = Gpg.LeaderboardUIShown;
        Play.Then("tap Ui/Canvas/Main/GooglePlay", "tap Ui/Canvas/GooglePlay/Achievements");
        Assert.Equal(a + 1, Gpg.AchievementsUIShown);
        Assert.Equal(l, Gpg.LeaderboardUIShown);
        Play.Then("tap Ui/Canvas/GooglePlay/Leaderboard");
        Assert.Equal(l + 1, Gpg.LeaderboardUIShown);
    }

    // The page button reports its achievement, opens the app link, then the web page a second later
    // unless the game was paused (the app opened) in between.
    [Fact]
    public void PageButton_OpensTheApp_ThenTheWebPageUnlessTheAppLeft()
    {
        Play.From("tap Ui/Canvas/Main/GooglePlay");
        Gpg.Progress.Clear();
        Play.Then("tap Ui/Canvas/GooglePlay/Facebook");
        Assert.Equal(100.0, Gpg.Progress["ACHIEVEMENT_ALPHA_VISIT_ID"]);
        Assert.Equal(new[] { "fb://page/000000000000000" }, Application.OpenedUrls);
        Play.Then("wait 0.9");
        Assert.Single(Application.OpenedUrls);
        Play.Then("wait 0.2");
        Assert.Equal("https://www.facebook.com/examplestudio", Application.OpenedUrls.Last());
        Play.Then("tap Ui/Canvas/GooglePlay/Facebook");
        Play.Find("Ui/Canvas/GooglePlay/Facebook").SendMessage("OnApplicationPause");
        Play.Then("wait 1.2");
        Assert.Equal(3, Application.OpenedUrls.Count);
        Assert.Equal("fb://page/000000000000000", Application.OpenedUrls.Last());
        Play.Then("tap Ui/Canvas/GooglePlay/Facebook", "wait 1.2");   // the pause was used up
        Assert.Equal("https://www.facebook.com/examplestudio", Application.OpenedUrls.Last());
        Play.Find("Ui/Canvas/GooglePlay/Facebook").SendMessage("OnApplicationPause");   // a pause before the press is not the app opening
        Play.Then("tap Ui/Canvas/GooglePlay/Facebook", "wait 1.2");
        Assert.Equal("https://www.facebook.com/examplestudio", Application.OpenedUrls.Last());
        Object.DestroyImmediate(Play.Find("Google Play Manager"));   // without the manager the page still opens
        Play.Then("tap Ui/Canvas/GooglePlay/Facebook");
        Assert.Equal("fb://page/000000000000000", Application.OpenedUrls.Last());
    }

    // ShootBullet and ShootBullet_M: each rifle shot adds one step to all five rifle tiers; a release within the cooldown fires nothing.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void RifleShots_StepEveryRifleAchievement(bool mp)
    {
        Gpg.Increments.Clear();
        if (mp) ToMpStage(1); else ToSpStage(1);
        for (int i = 0; i < 5; i++) Play.Then("touch 900 400", "lift", "touch 900 400", "lift", "wait 0.2");
        foreach (string tier in new[] { "APPRENTICE", "TRAINEE", "ROOKIE", "EXPERT", "MASTER" })
            Assert.Equal(5, Gpg.Increments["ACHIEVEMENT_RIFLE_" + tier + "_ID"]);
        Assert.DoesNotContain(Gpg.Increments.Keys, k => k.Contains("PISTOL") || k.Contains("SHOTGUN"));
    }

    // A SP mode 0 round that ends reports kills*100/(deaths+1) to the stages leaderboard; kills and
    // deaths each step their achievements.
    [Fact]
    public void TimedRound_ReportsItsScoreToTheStagesLeaderboard()
    {
        Gpg.Scores.Clear(); Gpg.Increments.Clear();
        ToSpStage(0);
        for (int i = 0; i < 3; i++) KnockOff(Object.FindObjectOfType<Enemy_Movement_AI>().transform.parent);
        UntilResult();
        int kills = Tally("PlayerScore"), deaths = Tally("EnemyScore");
        Assert.True(kills >= 3);
        Assert.Equal((long)(kills * 100 / (deaths + 1)), Gpg.Scores["LEADERBOARD_STAGES_PASSED_ID"]);
        Assert.Single(Gpg.Scores);
        Assert.Equal(deaths, Gpg.Increments.GetValueOrDefault("ACHIEVEMENT_DEATHCOUNT_MASTER_ID"));
        Assert.Equal(kills, Gpg.Increments.GetValueOrDefault("ACHIEVEMENT_KILLS_APPRENTICE_ID"));
        Play.Get<Google_Play_Manager>("Google Play Manager").ValueTLeaderBoard(0, 7);   // an int score reaches the same board
        Assert.Equal(7L, Gpg.Scores["LEADERBOARD_STAGES_PASSED_ID"]);
    }

    // A round that ends with the player's death reports to its mode's leaderboard, the int ratio
    // (kills/deaths) or the long survival time (seconds*60) through the matching overload.
    [Theory]
    [InlineData(1, "LEADERBOARD_KILLS_ID")]
    [InlineData(2, "LEADERBOARD_SECONDS_PLAYED_ID")]
    [InlineData(3, "LEADERBOARD_DEATHMATCH_WINS_ID")]
    public void RoundEndedByDeath_ReportsToItsLeaderboard(int mode, string board)
    {
        Gpg.Scores.Clear();
        ToSpStage(mode);
        KnockOff(Object.FindObjectOfType<Enemy_Movement_AI>().transform.parent);
        float start = Time.time;
        KnockOff(Play.Find("Player").transform);
        Assert.True(Ui().GetBool("Dead"));
        Assert.Equal(board, Assert.Single(Gpg.Scores).Key);
        if (mode == 2) Assert.InRange(Gpg.Scores[board], 30L, (long)((start + 0.2f) * 60f));
        else Assert.Equal(Tally("PlayerScore") / Tally("EnemyScore"), Gpg.Scores[board]);
    }

    // A body knocked off the level below y -10 dies (an enemy's death is a kill).
    static void KnockOff(Transform body)
    {
        body.position = new Vector3(0f, -20f, 0f);
        Play.Then("wait 0.1");
    }

    // The stage start requests an interstitial (with the purchase handler), the round's end (a one-life
    // round lost) shows it once; no purchase completes by itself.
    [Fact]
    public void Round_RequestsAnInterstitial_AndShowsItAtItsEnd()
    {
        GoogleMobileAdsDemoScript.OutputMessage = null;
        InterstitialAd before = InterstitialAd.Last;
        ToSpStage(1);
        InterstitialAd ad = InterstitialAd.Last;
        Assert.NotSame(before, ad);
        Assert.Equal(1, ad.Loads);
        Assert.Equal(0, ad.Shows);
        Assert.IsType<GoogleMobileAdsDemoHandler>(ad.Handler);
        KnockOff(Play.Find("Player").transform);
        KnockOff(Play.Find("Player").transform);   // the round is over: no second show
        Assert.Equal(1, ad.Shows);
        Assert.Null(GoogleMobileAdsDemoScript.OutputMessage);
        Play.Then("tap Ui/Canvas/Result/Replay", "wait 1");   // the stage again: a new request
        Assert.NotSame(ad, InterstitialAd.Last);
        Assert.Equal(1, InterstitialAd.Last.Loads);
    }

    // The handler finishes a purchase of the test SKU and refuses any other.
    [Theory]
    [InlineData("android.test.purchased", true)]
    [InlineData("android.test.canceled", false)]
    [InlineData("Android.Test.Purchased", false)]
    public void Purchase_OnlyAValidSkuCompletes(string sku, bool finished)
    {
        ToSpStage(1);
        GoogleMobileAdsDemoScript.OutputMessage = null;
        InAppPurchaseResult r = InterstitialAd.CompletePurchaseForTest(sku);
        Assert.Equal(finished, r.Finished);
        Assert.Equal(finished ? "Purchase Succeeded! Credit user here." : null, GoogleMobileAdsDemoScript.OutputMessage);
    }

    // The stage keeps the objects of its play type (and the snow only on multiplayer stage 7).
    [Theory]
    [InlineData(false, 7)]
    [InlineData(true, 7)]
    [InlineData(true, 3)]
    public void Stage_KeepsOnlyTheObjectsOfItsPlayType(bool mp, int stage)
    {
        if (mp) ToMpStage(stage); else ToSpStage(1, stage);
        Assert.Equal(mp && stage == 7, Exists("Background/Snow"));
        Assert.Equal(!mp, Exists("Enemy AI Colliders"));
        Assert.Equal(!mp, Exists("Ui/Canvas/Result"));
        Assert.Equal(mp, Exists("Ui/Canvas/Result_M"));
    }

    // The Google Play Manager goes along to the stage and back; the menus' new copy removes itself.
    [Fact]
    public void GooglePlayManager_StaysSingleAcrossScenes()
    {
        Play.From();
        GameObject first = Play.Find("Google Play Manager");
        Play.Then("tap Ui/Canvas/Main/SinglePlayer", "tap Ui/Canvas/SinglePlayer/Next", "tap Ui/Canvas/Ready/Play", "wait 1");
        Assert.True(Exists("Stage"));
        Assert.Same(first, Play.Find("Google Play Manager"));
        Play.Then("key Escape", "wait 1");
        Assert.True(Exists("Ui/Canvas/Main"));
        Assert.Equal(1, Count("Google Play Manager"));
        Assert.Same(first, Play.Find("Google Play Manager"));
        Assert.Same(first.GetComponent<Some_Other_Class>(), Some_Other_Class.Instance);
        int shown = Gpg.AchievementsUIShown;   // the new menus' buttons reach the kept manager
        Play.Then("tap Ui/Canvas/Main/GooglePlay", "tap Ui/Canvas/GooglePlay/Achievements");
        Assert.Equal(shown + 1, Gpg.AchievementsUIShown);
    }
}
