/*
 * Builds the menu scene in code: a camera carrying the music and sound sources, the "Ui" object
 * whose Animator int "UI" picks the screen, and one full-screen panel per screen under its Canvas,
 * filled with buttons, labels, sliders and a text field wired to the menu scripts. Panel ties each
 * panel to ShowWhen so it is active only while UI equals its number, and Go makes a Change_UI
 * button carrying a target screen in ui_index. Build sets the static canvas and ui before any
 * Panel call, because Panel reads both. The network buttons look up "NetworkManager" by name when
 * clicked, so the manager made at the end of Build is in place before any click.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using B = global::Build;   // MenuScene.Build hides the Build class

// Scene "new", the menus. Screen k (the "Ui" Animator's UI int) is the panel Ui/Canvas/<name>:
// 0 Main, 1 SinglePlayer, 2 Stages, 3 Ready, 4 Loading, 5 Characters, 6 Options, 7 Controls, 8 GooglePlay,
// 9 Multiplayer, 10 Host, 11 Join, 12 Perks, 13 CharactersM, 14 Lan (parents as Back_Button maps them).
public static class MenuScene
{
    /// <summary>
    /// Parent of every screen panel; Build sets it on each run, so a reload of the scene replaces
    /// it.
    /// </summary>
    static GameObject canvas;
    /// <summary>
    /// The Ui object's Animator; each panel's ShowWhen watches its "UI" int.
    /// </summary>
    static Animator ui;

    public static void Build()
    {
        // Camera: music on its AudioSource, sound on a child
        GameObject cam = B.Obj("Main Camera", null, typeof(Camera), typeof(AudioSource), typeof(SetVolumeMusic));
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0f, 0f, -10f);
        B.Obj("Sound", cam, typeof(AudioSource), typeof(SetVolumeSound));

        // Centred at (640, 360) and 1280 by 720 with the default middle pivot, so the rectangle
        // spans x 0..1280 and y 0..720, the pixel space every later position uses.
        GameObject uiGo = B.Ui("Ui", null, 640, 360, 1280, 720, typeof(Animator), typeof(Back_Button));
        ui = uiGo.GetComponent<Animator>();
        // Screen 0 at start, matching Panel, which leaves only the k == 0 panel active when it is
        // made.
        ui.SetInteger("UI", 0);
        canvas = B.Ui("Canvas", uiGo, 640, 360, 1280, 720);

        // Game_Manager_23's five panels (all active until its Start), its play and settings buttons in the top-right strip
        var gm = canvas.AddComponent<Game_Manager_23>();
        GameObject gmMain = B.Ui("Main Menu", canvas, 1120, 680, 260, 60);
        B.OnClick(B.Ui("PlayButton", gmMain, 1060, 680, 110, 44, typeof(Image)), gm.playButtonClicked);
        B.OnClick(B.Ui("SettingsButton", gmMain, 1180, 680, 110, 44, typeof(Image)), gm.settingsButtonClicked);
        // These four are empty, named rectangles at the strip's spot.
        foreach (string n in new[] { "Settings", "GUI_User_Controller in game", "Weapon Select", "Pause menu" }) B.Ui(n, canvas, 1120, 680, 260, 60);

        GameObject s = Panel(0, "Main");
        // Only the Main screen's buttons pass mainMenu true.
        Go(s, "SinglePlayer", 400, 480, 1, true); Go(s, "Multiplayer", 880, 480, 9, true);
        Go(s, "Options", 400, 320, 6, true); Go(s, "GooglePlay", 880, 320, 8, true);

        s = Panel(1, "SinglePlayer");
        // The Stages and Perks screens are shared with Multiplayer; Next leads to Ready (3).
        Modes(s); Go(s, "Stages", 160, 320, 2); Go(s, "Perks", 400, 320, 12); Go(s, "Characters", 640, 320, 5); Go(s, "Next", 1120, 160, 3);

        s = Panel(2, "Stages");
        // Rows of five: column (i - 1) % 5 and row (i - 1) / 5, so Stage 7 sits in column 1, row
        // 1, at (400, 320); Mode_index holds the stage number 1..8.
        for (int i = 1; i <= 8; i++) Btn<Change_Stage>("Stage" + i, s, 160 + 240 * ((i - 1) % 5), 480 - 160 * ((i - 1) / 5), "Stage " + i).Mode_index = i;
        Label("StageNumber", s, 880, 320, "", typeof(Stage_Text));
        Go(s, "Done", 1120, 160, 1);

        s = Panel(3, "Ready");
        ModeImage(s, 160, 480); Label("StageNumber", s, 400, 480, "", typeof(Stage_Text)); Skin(s, 640, 480); Character(s, 880, 480);
        Go(s, "Play", 1120, 160, 4);

        // Single-player loading: Load_Stage starts when the panel shows
        s = Panel(4, "Loading", typeof(Load_Stage));
        // fillAmount 0 starts the bar empty, matching the "0%" text below.
        B.Ui("Bar", s, 640, 360, 800, 40, typeof(Image), typeof(Loading_Screen_Bg)).GetComponent<Image>().fillAmount = 0f;
        Label("Text", s, 640, 300, "Loading - 0%", typeof(Loading_Screen_text));

        s = Panel(5, "Characters");
        Character(s, 640, 400); Go(s, "Done", 1120, 160, 1);

        s = Panel(6, "Options");
        Volume(s, "Music", 480, typeof(SaveMusic)); Volume(s, "Sound", 400, typeof(SaveSound));
        Go(s, "Controls", 400, 240, 7); Go(s, "Done", 1120, 160, 0);

        s = Panel(7, "Controls");
        // Controller type 0 is the buttons and 1 the sticks, the same order as the two sprites
        // Skin gives Display_selected_skin.
        Btn<Change_Controller_Type>("Buttons", s, 400, 480, "Buttons").Mode_index = 0;
        Btn<Change_Controller_Type>("Sticks", s, 880, 480, "Sticks").Mode_index = 1;
        Skin(s, 640, 320); Go(s, "Done", 1120, 160, 6);

        s = Panel(8, "GooglePlay");
        Btn<Show_achievements>("Achievements", s, 400, 480, "Achievements");
        Btn<Show_leaderboard>("Leaderboard", s, 880, 480, "Leaderboard");
        Btn<FaceBool_Page>("Facebook", s, 640, 320, "Facebook page");
        Go(s, "Done", 1120, 160, 0);

        s = Panel(9, "Multiplayer");
        Modes(s); Go(s, "Stages", 160, 320, 2); Go(s, "Perks", 400, 320, 12); Go(s, "Characters", 640, 320, 13);
        Go(s, "Lan", 640, 160, 14); Go(s, "Host", 880, 160, 10); Go(s, "Join", 1120, 160, 11);

        s = Panel(10, "Host");
        // Widened from Label's 200 by 60 to fit an address.
        Label("ServerIp", s, 640, 480, "", typeof(display_server_ip), typeof(IpsummaGet)).GetComponent<RectTransform>().sizeDelta = new Vector2(500, 60);
        // Besides its CreateHost script, the button calls StartupHost on whichever manager holds
        // the name at click time.
        B.OnClick(Btn<CreateHost>("CreateHost", s, 640, 320, "Create Host").gameObject, () => Manager().StartupHost());
        Go(s, "Done", 1120, 160, 9);

        // The host-address field: SavedIp reads child 2's Text; defaultIP shows the saved address as the placeholder
        s = Panel(11, "Join");
        // Caption, Placeholder and Text are added in that order, which is what makes Text child 2.
        GameObject field = B.Ui("Address", s, 640, 480, 400, 60, typeof(Image), typeof(TextField), typeof(SavedIp));
        Label("Caption", field, 640, 520, "Host address");
        Label("Placeholder", field, 640, 480, "", typeof(defaultIP));
        var tf = field.GetComponent<TextField>();
        tf.textComponent = Label("Text", field, 640, 480, "").GetComponent<Text>();
        // UpdateName runs when the edit ends; Program's "type" command sets the text and then
        // invokes onEndEdit.
        tf.onEndEdit.AddListener(field.GetComponent<SavedIp>().UpdateName);
        B.OnClick(Btn<ClientConnect>("Join", s, 640, 320, "Join").gameObject, () => Manager().JoinGame());
        Go(s, "Done", 1120, 160, 9);

        // Perks: AssignPerk's children 2..4 are the slots (PerksSelected), then one PerksChange per perk number
        s = Panel(12, "Perks", typeof(AssignPerk));
        // Title (child 0) and Done (child 1) come first, so the three slots land at children 2..4.
        Label("Title", s, 480, 660, "Perks");
        Go(s, "Done", 1120, 200, 1);
        for (int i = 0; i < 3; i++) Btn<PerksSelected>("Slot" + (i + 1), s, 400 + 240 * i, 560, "").ui_index = i;
        // The index is the perk number; the blank entries at 0 and 11 make no button.
        string[] perks = { "", "Health", "Regeneration", "Armour", "High Jump", "Speed", "Fast Fire", "Damage", "Bullet Speed", "Silencer", "Throw Range", "", "Smoke", "Grenade", "Stun", "Mine" };
        int k = 0;
        for (int p = 1; p < perks.Length; p++)
        {
            if (perks[p] == "") continue;
            // k counts only the 14 named perks, so rows of five: k 5 ("Speed", perk 6) goes to
            // column 0, row 1, at (160, 320), while ui_index keeps the perk number p.
            Btn<PerksChange>("Perk" + p, s, 160 + 240 * (k % 5), 440 - 120 * (k / 5), perks[p]).ui_index = p;
            k++;
        }

        s = Panel(13, "CharactersM");
        Character(s, 640, 400); Go(s, "Done", 1120, 160, 9);

        // The older LAN screen: NetworkManagerHUD's StartHost button, FinalClientStart and Host with a manager prefab
        s = Panel(14, "Lan");
        // This separate manager object is handed to FinalClientStart and Host as networkMan.
        GameObject managerPrefab = EngineHost.Prefab(() => NewManager("NetworkManager"));
        B.OnClick(B.Ui("StartHost", s, 400, 480, 200, 80, typeof(Image)), () => Manager().GetComponent<NetworkManagerHUD>().StartHost());
        Btn<FinalClientStart>("StartClient", s, 880, 480, "Start Client").networkMan = managerPrefab;
        Btn<Host>("Host", s, 400, 320, "Host").networkMan = managerPrefab;
        Go(s, "Done", 1120, 160, 9);

        // The scene's own manager, named so Manager() and the buttons above find it.
        NewManager("NetworkManager");
        B.Obj("Google Play Manager", null, typeof(GUITexture), typeof(Google_Play_Manager), typeof(Some_Other_Class));
    }

    // The network manager with its host settings; a later copy (a reload of the menus) removes itself
    static GameObject NewManager(string name)
    {
        GameObject g = B.Obj(name);
        var m = g.AddComponent<NetworkManagerCustom>();
        // The online and offline scene names are the two scenes Program.Start registers.
        m.playerPrefab = Prefabs.PlayerM; m.onlineScene = "Stage"; m.offlineScene = "new"; m.networkPort = 7777;
        g.AddComponent<NetworkManagerHUD>();
        return g;
    }

    /// <summary>
    /// Looked up by name on every call, not cached, so it reaches the manager present when the
    /// button is pressed.
    /// </summary>
    static NetworkManagerCustom Manager() { return GameObject.Find("NetworkManager").GetComponent<NetworkManagerCustom>(); }

    // A full-screen panel shown while UI == k
    static GameObject Panel(int k, string name, params Type[] components)
    {
        GameObject p = B.Ui(name, canvas, 640, 360, 1280, 720, components);
        // Only Main starts active, matching UI = 0 before ShowWhen first runs.
        p.SetActive(k == 0);
        // An int parameter, not a bool: the panel shows only while UI equals k.
        ShowWhen.On(ui, "UI", k, false, p);
        return p;
    }

    static GameObject Label(string name, GameObject parent, float x, float y, string text, params Type[] components)
    {
        // Text comes first, then any extra scripts the caller names.
        GameObject g = B.Ui(name, parent, x, y, 200, 60, new[] { typeof(Text) }.Concat(components).ToArray());
        g.GetComponent<Text>().text = text;
        return g;
    }

    // A touch control: a 200x80 rectangle whose child 0 is its label
    static T Btn<T>(string name, GameObject parent, float x, float y, string label) where T : Component
    {
        GameObject g = B.Ui(name, parent, x, y, 200, 80, typeof(Image));
        Label("Text", g, x, y, label);
        return g.AddComponent<T>();
    }

    static void Go(GameObject parent, string name, float x, float y, int screen, bool mainMenu = false)
    {
        var c = Btn<Change_UI>(name, parent, x, y, name);
        c.ui_index = screen; c.mainMenu = mainMenu;
    }

    /// <summary>
    /// Sprites named prefix plus index, e.g. Sprites("Mode ", 4) gives "Mode 0" to "Mode 3".
    /// </summary>
    static Sprite[] Sprites(string prefix, int n) { return Enumerable.Range(0, n).Select(i => new Sprite { name = prefix + i }).ToArray(); }

    static void Modes(GameObject s)
    {
        // Four mode buttons at x 160, 400, 640 and 880, with the selected-mode image after them at
        // 1120.
        for (int i = 0; i < 4; i++) Btn<Change_Mode>("Mode" + i, s, 160 + 240 * i, 480, "Mode " + i).Mode_index = i;
        ModeImage(s, 1120, 480);
    }

    static void ModeImage(GameObject s, float x, float y)
    {
        var d = B.Ui("Mode", s, x, y, 160, 80, typeof(Image)).AddComponent<Display_selected_mode>();
        // Both arrays hold four sprites, one per Mode_index 0..3.
        d.sele = Sprites("Mode ", 4); d.sele_M = Sprites("Mode_M ", 4);
    }

    static void Skin(GameObject s, float x, float y)
    {
        B.Ui("Skin", s, x, y, 160, 80, typeof(Image)).AddComponent<Display_selected_skin>().sele = new[] { new Sprite { name = "Buttons" }, new Sprite { name = "Sticks" } };
    }

    static void Character(GameObject s, float x, float y)
    {
        B.Ui("Character", s, x, y, 160, 160, typeof(Image), typeof(Animator), typeof(Display_Selected_Character_Image));
    }

    // A volume slider: its change calls the save script's method, as the scene wires it
    static void Volume(GameObject s, string name, float y, Type save)
    {
        // The save script sits on the slider's own object, so GetComponent(save) below finds it.
        GameObject g = B.Ui(name, s, 640, y, 600, 40, typeof(Slider), save);
        Label("Label", g, 240, y, name);
        Component c = g.GetComponent(save);
        // save must be SaveMusic or SaveSound: any other type fails the cast on the first change;
        // the slider value v is not passed on.
        g.GetComponent<Slider>().onValueChanged.AddListener(v => { if (c is SaveMusic m) m.MusicVolumeChange(); else ((SaveSound)c).SoundVolumeChange(); });
    }
}
