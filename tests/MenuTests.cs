using System;
using System.IO;
using System.Linq;
using System.Net;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

/// <summary>The menus: screens by touch, the back key, game choices, volume, host address and loading.</summary>
public class MenuTests
{
    const string C = "Ui/Canvas/";
    static int Screen() { return Play.Get<Animator>("Ui").GetInteger("UI"); }
    static bool Shown(string path) { return Play.Find(path).activeInHierarchy; }
    static string Text(string path) { return Play.Get<Text>(path).text; }
    static readonly string[] ToStage = { "tap " + C + "Main/SinglePlayer", "tap " + C + "SinglePlayer/Next", "tap " + C + "Ready/Play", "wait 0.1" };

    // The main menu saves SorM; off it a shared button's 1 goes to 9 in MP, and still to 1 in SP afterwards
    [Fact]
    public void ScreensByTouch_SaveSorM_SharedDoneFollowsSorM()
    {
        Play.From("tap " + C + "Main/Multiplayer");
        Assert.Equal(1, PlayerPrefs.GetInt("SorM", -1));
        Assert.True(Shown(C + "Multiplayer"));
        Play.Then("tap " + C + "Multiplayer/Stages", "tap " + C + "Stages/Done");
        Assert.Equal(9, Screen());
        Play.Then("key Escape", "tap " + C + "Main/SinglePlayer");
        Assert.Equal(0, PlayerPrefs.GetInt("SorM", -1));
        Play.Then("tap " + C + "SinglePlayer/Stages", "tap " + C + "Stages/Done");
        Assert.Equal(1, Screen());
        Assert.True(Shown(C + "SinglePlayer"));
        Assert.False(Shown(C + "Multiplayer"));
    }

    // A touch that begins off every button and lifts changes nothing; a button of a hidden screen is dead
    [Fact]
    public void ScreensByTouch_StrayTouchesIgnored()
    {
        Play.From("touch 640 40", "lift", "tap " + C + "Options/Controls");
        Assert.Equal(0, Screen());
        Assert.False(PlayerPrefs.HasKey("SorM"));
    }

    // Game_Manager_23 shows only its main panel at start, then only the panel its button asks for
    [Theory]
    [InlineData(null, "Main Menu")]
    [InlineData("PlayButton", "GUI_User_Controller in game")]
    [InlineData("SettingsButton", "Settings")]
    public void GameManager23_OnePanelAtATime(string button, string shown)
    {
        Play.From(button == null ? "" : "click " + C + "Main Menu/" + button);
        foreach (string p in new[] { "Main Menu", "GUI_User_Controller in game", "Weapon Select", "Pause menu", "Settings" })
            Assert.Equal(p == shown, Shown(C + p));
    }

    // In the level the weapon button opens the weapon-select screen and Weapon_Select_1 closes it with the controls
    [Fact]
    public void WeaponSelectScreen_OpensAndCloses()
    {
        Play.From(ToStage);
        Play.Then("tap Ui/GUI user Controlls/Weapon_Select_Button");
        Assert.True(Play.Get<Animator>("Ui").GetBool("Weapon Select"));
        Assert.True(Shown(C + "Weapon Select"));
        Play.Then("tap " + C + "Weapon Select/Close", "wait 0.1");
        Assert.False(Shown(C + "Weapon Select"));
        Assert.False(Shown("Ui/GUI user Controlls"));
    }

    // The result panel's buttons set their flag; its loading screen loads the menus or the level again
    [Theory]
    [InlineData("Main_Menu", "Main Menu", "new")]
    [InlineData("Replay", "Reload", "Stage")]
    public void ResultButtons_LoadTheirScene(string button, string flag, string scene)
    {
        Play.From(ToStage);
        Play.Get<Animator>("Ui").SetBool("Dead", true);   // the round's end, as Game_Manager sets it
        Play.Then("wait 0.01", "tap " + C + "Result/" + button);
        Assert.True(Play.Get<Animator>("Ui").GetBool(flag));
        Play.Then("wait 0.1");
        Assert.Equal(scene, EngineHost.ActiveScene);
        Assert.True(Shown(scene == "new" ? C + "Main" : "Stage"));
        Assert.False(Play.Get<Animator>("Ui").GetBool(flag));
    }

    // The back key's map, by screen and SorM (other SorM values leave 2 and 12 alone)
    [Theory]
    [InlineData(1, 0, 0)] [InlineData(9, 1, 0)] [InlineData(6, 0, 0)] [InlineData(8, 0, 0)]
    [InlineData(3, 0, 1)] [InlineData(5, 0, 1)] [InlineData(7, 0, 6)]
    [InlineData(10, 1, 9)] [InlineData(11, 1, 9)] [InlineData(13, 1, 9)] [InlineData(14, 1, 9)]
    [InlineData(2, 0, 1)] [InlineData(2, 1, 9)] [InlineData(12, 0, 1)] [InlineData(12, 1, 9)] [InlineData(12, 2, 12)]
    [InlineData(0, 0, 0)] [InlineData(4, 0, 4)]
    public void BackKey_Map(int screen, int sorm, int parent)
    {
        Play.From();
        PlayerPrefs.SetInt("SorM", sorm);
        Play.Get<Animator>("Ui").SetInteger("UI", screen);
        Play.Then("key Escape");
        Assert.Equal(parent, Screen());
    }

    // Played by touch, one step back a key press, however many frames it is held (Controls > Options > Main)
    [Fact]
    public void BackKey_StepsBackOneScreenAPress()
    {
        Play.From("tap " + C + "Main/Options", "tap " + C + "Options/Controls", "key Escape 5");
        Assert.True(Shown(C + "Options"));
        Play.Then("key Escape");
        Assert.True(Shown(C + "Main"));
    }

    // In the level, SP asks for the main menu; MP stops the hosted game, which returns to the menus
    [Fact]
    public void GameBackKey_SPLoadsMenu_MPStopsNetwork()
    {
        Play.From(ToStage);
        Play.Then("key Escape");
        Assert.True(Play.Get<Animator>("Ui").GetBool("Main Menu"));
        Play.Then("wait 0.1");
        Assert.Equal("new", EngineHost.ActiveScene);
        Play.Then("tap " + C + "Main/Multiplayer", "tap " + C + "Multiplayer/Host", "tap " + C + "Host/CreateHost", "wait 0.1");
        Assert.Equal("Stage", EngineHost.ActiveScene);
        Assert.True(NetworkManager.singleton.isNetworkActive);
        Play.Then("key Escape", "wait 0.05");
        Assert.False(NetworkManager.singleton.isNetworkActive);
        Assert.False(NetworkServer.active);
        Assert.Equal("new", EngineHost.ActiveScene);
    }

    // SP and MP choices are saved under their own keys and shown when their screens open
    [Fact]
    public void Choices_SavedPerPlayType_AndShown()
    {
        Play.From("tap " + C + "Main/SinglePlayer", "tap " + C + "SinglePlayer/Mode2", "tap " + C + "SinglePlayer/Stages",
            "tap " + C + "Stages/Stage4", "tap " + C + "Stages/Done", "tap " + C + "SinglePlayer/Next");
        Assert.Equal("Mode 2", Play.Get<Image>(C + "Ready/Mode").sprite.name);
        Assert.Equal("4", Text(C + "Ready/StageNumber"));
        Assert.Equal("Buttons", Play.Get<Image>(C + "Ready/Skin").sprite.name);
        Assert.Equal(0, Play.Get<Animator>(C + "Ready/Character").GetInteger("Character"));
        Play.Then("key Escape", "key Escape", "tap " + C + "Main/Multiplayer", "tap " + C + "Multiplayer/Mode3",
            "tap " + C + "Multiplayer/Stages", "tap " + C + "Stages/Stage7", "tap " + C + "Stages/Done");
        Assert.Equal(2, PlayerPrefs.GetInt("mode")); Assert.Equal(4, PlayerPrefs.GetInt("Stage"));
        Assert.Equal(3, PlayerPrefs.GetInt("mode_M")); Assert.Equal(7, PlayerPrefs.GetInt("Stage_M"));
        Assert.Equal("Mode_M 3", Play.Get<Image>(C + "Multiplayer/Mode").sprite.name);
        Play.Then("tap " + C + "Multiplayer/Stages");
        Assert.Equal("7", Text(C + "Stages/StageNumber"));
    }

    // The controls choice; its picture follows the saved choice only when the screen opens again
    [Fact]
    public void ControllerType_SavedAndShownOnReopen()
    {
        Play.From("tap " + C + "Main/Options", "tap " + C + "Options/Controls", "tap " + C + "Controls/Sticks");
        Assert.Equal(1, PlayerPrefs.GetInt("Analogue", -1));
        Assert.Equal("Buttons", Play.Get<Image>(C + "Controls/Skin").sprite.name);
        Play.Then("tap " + C + "Controls/Done", "tap " + C + "Options/Controls");
        Assert.Equal("Sticks", Play.Get<Image>(C + "Controls/Skin").sprite.name);
        Play.Then("tap " + C + "Controls/Buttons");
        Assert.Equal(0, PlayerPrefs.GetInt("Analogue", -1));
    }

    // The sliders save each change and start from the saved values; the sources take them when a scene starts
    [Fact]
    public void Volume_SavedAndApplied()
    {
        Play.From("tap " + C + "Main/Options", "wait 0.01");
        Assert.Equal(1f, PlayerPrefs.GetFloat("Volume-Music", -1f));   // the slider starts full when nothing is saved
        Play.From("tap " + C + "Main/Options", "slide " + C + "Options/Music 0.25", "slide " + C + "Options/Sound 0.4");
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("Volume-Music"));
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("Volume-Sound"));
        Play.Then("scene new", "tap " + C + "Main/Options", "wait 0.01");
        Assert.Equal(0.25f, Play.Get<Slider>(C + "Options/Music").value);
        Assert.Equal(0.4f, Play.Get<Slider>(C + "Options/Sound").value);
        Assert.Equal(0.25f, Play.Get<AudioSource>("Main Camera").volume);
        Assert.Equal(0.4f, Play.Get<AudioSource>("Main Camera/Sound").volume);
    }

    // Music at 0 removes the camera's source in the next scene; sound at 0 only mutes
    [Fact]
    public void Volume_MusicZeroRemovesSource()
    {
        Play.From("tap " + C + "Main/Options", "slide " + C + "Options/Music 0", "slide " + C + "Options/Sound 0", "key Escape");
        Play.Then(ToStage);
        Assert.True(Play.Get<AudioSource>("Main Camera") == null);
        Assert.Equal(0f, Play.Get<AudioSource>("Main Camera/Sound").volume);
    }

    // The field shows the default, saves the typed address, which a join reaches and the field shows next time
    [Fact]
    public void HostAddress_SavedShownAndJoined()
    {
        Play.From("tap " + C + "Main/Multiplayer", "tap " + C + "Multiplayer/Join", "wait 0.01");
        Assert.Equal("192.168.43.1", Text(C + "Join/Address/Placeholder"));
        Play.Then("type " + C + "Join/Address 127.0.0.1", "tap " + C + "Join/Join");
        Assert.Equal("127.0.0.1", PlayerPrefs.GetString("Host_IP"));
        Assert.Equal("127.0.0.1", NetworkManager.singleton.networkAddress);
        Assert.Equal(7777, NetworkManager.singleton.networkPort);
        Play.Then("scene new", "tap " + C + "Main/Multiplayer", "tap " + C + "Multiplayer/Join", "wait 0.01");
        Assert.Equal("127.0.0.1", Text(C + "Join/Address/Placeholder"));
    }

    // The host screen shows this machine's last address and logs every one, then Network.player's
    [Fact]
    public void HostScreen_ShowsAndLogsAddresses()
    {
        IPAddress[] all = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
        Play.From("tap " + C + "Main/Multiplayer");
        TextWriter old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log); Debug.Echo = true;
        try { Play.Then("tap " + C + "Multiplayer/Host", "wait 0.01"); }
        finally { Console.SetOut(old); Debug.Echo = false; }
        Assert.Equal("server ip = " + all.Last(), Text(C + "Host/ServerIp"));
        string[] lines = log.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("log: ")).Select(l => l.Substring(5)).ToArray();
        Assert.Equal(all.Select(a => a.ToString()).Concat(new[] { Network.player.ipAddress, all.Last().ToString() }), lines);
    }

    // The SP loading screen removes the network manager, shows the load's progress, then the level starts
    [Fact]
    public void Loading_ProgressThenStage()
    {
        Play.From("tap " + C + "Main/SinglePlayer", "tap " + C + "SinglePlayer/Next", "tap " + C + "Ready/Play");
        Assert.True(Shown(C + "Loading"));
        Assert.Null(GameObject.Find("NetworkManager"));
        foreach (int pc in new[] { 33, 66 })
        {
            Play.Then("wait 0.01");
            Assert.Equal("Loading - " + pc + "%", Text(C + "Loading/Text"));
            Assert.Equal(pc / 99f, Play.Get<Image>(C + "Loading/Bar").fillAmount, 3);
        }
        Play.Then("wait 0.01");   // at 99% the level loads
        Assert.Equal("Stage", EngineHost.ActiveScene);
        Assert.NotNull(GameObject.Find("Player"));
    }

    // Load_Main_Menu loads the level named by the string "Stage"; the int the stage choice saves is not one
    [Theory]
    [InlineData(null, "new")]
    [InlineData("Stage", "Stage")]
    public void LoadMainMenu_LevelFromStringStage(string named, string scene)
    {
        Play.From("tap " + C + "Main/SinglePlayer", "tap " + C + "SinglePlayer/Stages", "tap " + C + "Stages/Stage3", "tap " + C + "Stages/Done",
            "tap " + C + "SinglePlayer/Next", "tap " + C + "Ready/Play", "wait 0.1");
        if (named != null) PlayerPrefs.SetString("Stage", named);
        Play.Then("key Escape");
        Assert.True(Shown(C + "Load_Main_Menu"));
        Play.Then("wait 0.1");
        Assert.Equal(scene, EngineHost.ActiveScene);
    }
}
