using System;
using UnityEngine;
using UnityEngine.UI;
using B = global::Build;

/// <summary>Builds the level scene "Stage" as its scripts' paths, names, tags, layers and fields require.</summary>
public static class StageScene
{
    const int Floor = 11, CanUp = 12, CanDown = 13;

    public static void Build()
    {
        bool mp = PlayerPrefs.GetInt("SorM", 0) != 0;

        // Camera: "MainCamera", follows "Player", scrolls the background layers, plays the music.
        GameObject cam = B.Obj("Main Camera", null, typeof(Camera), typeof(AudioSource), typeof(SetVolumeMusic));
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0f, 1f, -10f);
        B.Add<Camera2DFollow>(cam, f => { f.lookAheadFactor = 3f; f.lookAheadReturnSpeed = 0.5f; f.lookAheadMoveThreshold = 0.1f; });
        cam.GetComponent<AudioSource>().loop = true;
        B.Obj("Sound", cam, typeof(AudioSource), typeof(SetVolumeSound));
        GameObject bg = B.Obj("Background");
        var layers = new Transform[3];
        for (int i = 0; i < 3; i++) { layers[i] = B.Obj("Layer " + (i + 1), bg).transform; layers[i].position = new Vector3(0f, 2f, 6f - 2f * i); }
        B.Obj("Snow", bg, typeof(Destroy_If_Not_Snowy));
        B.Add<ParallexScrolling>(cam, p => { p.background = layers; p.smooting_factor = 10f; });

        // The level: floor (top at y -1, so a body spawned at the origin stands on it) and platforms on the floor layer.
        GameObject level = B.Obj("Level");
        Solid("Ground", level, 0f, -2f, 44f, 2f, Floor, false, "Untagged");
        Solid("Platform Left", level, -7f, 2.25f, 8f, 0.5f, Floor, false, "Untagged");
        Solid("Platform Right", level, 7f, 2.25f, 8f, 0.5f, Floor, false, "Untagged");
        Solid("Platform Top", level, 0f, 5.25f, 6f, 0.5f, Floor, false, "Untagged");
        // Enemy_Movement_AI's zones: climb (layer 12, tag "Up", named for the side to go after the jump) and drop (layer 13,
        // tag "Down") triggers, low strips on a floor's top that the rays from an enemy's feet meet; gone in MP. Climbs
        // start 4 units from a platform's end, so the jump's arc clears it; drops stand just beyond each end.
        GameObject ai = B.Obj("Enemy AI Colliders", null, typeof(DestroyEnemyAIColliders));
        float[,] ups = { { 15f, -1f }, { 6.5f, 2.5f } }, downs = { { 11.5f, 2.5f }, { 2.5f, 2.5f }, { 3.5f, 5.5f } };
        foreach (float side in new[] { -1f, 1f })
        {
            for (int i = 0; i < ups.GetLength(0); i++) Solid(side < 0f ? "Up_Right" : "Up_Left", ai, side * ups[i, 0], ups[i, 1], 1f, 0.4f, CanUp, true, "Up");
            for (int i = 0; i < downs.GetLength(0); i++) Solid("Down", ai, side * downs[i, 0], downs[i, 1], 1f, 0.4f, CanDown, true, "Down");
        }

        // "Ui": its Animator's parameters show the panels (ShowWhen stands in for the animations).
        GameObject ui = B.Ui("Ui", null, 640, 360, 1280, 720, typeof(Animator), typeof(Game_Back_Button));
        Animator anim = ui.GetComponent<Animator>();
        GameObject canvas = B.Ui("Canvas", ui, 640, 360, 1280, 720);
        B.Ui("Flash", canvas, 640, 360, 1280, 720, typeof(Image), typeof(UpdateFlashScreen)).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        Label("Score", B.Ui("Score", canvas, 640, 680, 320, 60), 640, 680, "");
        // Result panels: their texts stay active (Game_Manager finds them the moment it sets "Dead"/"Dead_M").
        GameObject result = B.Ui("Result", canvas, 640, 420, 700, 360, typeof(Destroy_If_Multiplayer));
        Label("PlayerScore", result, 640, 540, "");
        Label("EnemyScore", result, 640, 490, "");
        Label("Score", result, 640, 440, "");
        GameObject toMenu = Button("Main_Menu", result, 520, 220, 200, 80, typeof(Main_Menu));
        GameObject replay = Button("Replay", result, 760, 220, 200, 80, typeof(Replay));
        GameObject resultM = B.Ui("Result_M", canvas, 640, 400, 700, 560, typeof(DeleteNotMultiplayer));
        GameObject content = B.Ui("List-Content", B.Ui("List", resultM, 640, 420, 600, 460), 640, 420, 600, 460);
        for (int i = 1; i <= 10; i++) Label("Player-" + i, content, 640, 630 - 42 * i, "");
        GameObject toMenuM = Button("Main_Menu_M", resultM, 640, 120, 200, 80, typeof(Main_Menu_M));
        // Weapon-select screen: "Weapon N" puts weapon N in use (6 is the sword); "Close" hides it and the controls.
        GameObject select = B.Ui("Weapon Select", canvas, 640, 380, 900, 200, typeof(Image));
        for (int i = 1; i <= 6; i++) { int n = i; Button("Weapon " + n, select, 220 + 120 * n, 380, 100, 100, typeof(Selected_Weapom_and_back_to_ui_control)).GetComponent<Selected_Weapom_and_back_to_ui_control>().weapon_index = n; }
        Button("Close", select, 1040, 440, 80, 60, typeof(Weapon_Select_1));
        // Loading screens: enabling one starts its load.
        GameObject loadMenu = Loading("Load_Main_Menu", canvas, typeof(Load_Main_Menu));
        GameObject loadStage = Loading("Load_Stage", canvas, typeof(Load_Stage));

        // Touch controls (direct children of "Ui"): buttons with "Analogue" 0, sticks with 1, perk buttons in MP.
        GameObject gui = B.Ui("GUI user Controlls", ui, 640, 360, 1280, 720, typeof(destroyuiifnotandroid));
        Button("Left_Button", gui, 90, 90, 120, 100, typeof(LeftButton));
        Button("Right_Button", gui, 270, 90, 120, 100, typeof(RightButton));
        Button("Crouch_Button", gui, 1010, 90, 120, 100, typeof(CrouchButton));
        Button("Jump_Button", gui, 1190, 90, 120, 100, typeof(JumpButton));
        GameObject weaponButton = Button("Weapon_Select_Button", gui, 1190, 655, 140, 90, typeof(Weapn_Select_Screen));
        B.Ui("Gun_Change_indicate", weaponButton, 1100, 655, 30, 30, typeof(Image), typeof(Gun_Change_indicate));
        GameObject sticks = B.Ui("Joystick", gui, 640, 360, 1280, 720);
        Stick("Movement", sticks, 200, 170, typeof(AnalogueControllerMovement));
        Stick("Aim", sticks, 1260, 170, typeof(AnalogueControllerAim));
        Perk<Perks_1>(gui, 1, 560, (p, t) => p.txt = t);
        Perk<Perks_2>(gui, 2, 480, (p, t) => p.txt = t);
        Perk<Perks_3>(gui, 3, 400, (p, t) => p.txt = t);

        foreach (GameObject g in new[] { toMenu, replay, toMenuM, select, loadMenu, loadStage }) g.SetActive(false);
        ShowWhen.On(anim, "Main Menu", 1, true, loadMenu);
        ShowWhen.On(anim, "Reload", 1, true, loadStage);
        ShowWhen.On(anim, "Dead", 1, true, toMenu, replay);
        ShowWhen.On(anim, "Dead_M", 1, true, toMenuM);
        ShowWhen.On(anim, "Weapon Select", 1, true, select);

        B.Obj("Ads Display", null, typeof(GoogleMobileAdsDemoScript));

        // "Stage" (tag and name): spawn points, then Stage_Manager (spawns the SP player and enemies in Awake) and Game_Manager.
        GameObject stage = B.Obj("Stage");
        stage.tag = "Stage";
        float[,] spots = { { -14f, -1f }, { -6f, -1f }, { 6f, -1f }, { 14f, -1f }, { -7f, 2.5f }, { 7f, 2.5f } };
        var points = new Transform[spots.GetLength(0)];
        for (int i = 0; i < points.Length; i++) points[i] = B.At(B.Obj("Spawn Point " + (i + 1), stage), spots[i, 0], spots[i, 1]).transform;
        B.Add<Stage_Manager>(stage, s =>
        {
            s.E = Prefabs.Enemy; s.A_point = Prefabs.AccessPoint; s.W_point = Prefabs.WeaponBlock; s.SpawnPoints = points;
            s.r = 0.35f; s.g = 0.6f; s.b = 0.85f; s.a = 1f;
        });
        Game_Manager gm = stage.AddComponent<Game_Manager>();
        stage.AddComponent<GameManager_sync>();
        stage.AddComponent<disableUnwantedScripts>();
        if (mp)
        {
            // The host's player is spawned after the scene is built and named "Player" in its Start; Game_Manager's Start
            // looks it up, so it starts only after the spawn (this handler runs after the NetworkManager's).
            gm.enabled = false;
            Action<string> late = null;
            late = s => { EngineHost.SceneLoaded -= late; if (gm) gm.enabled = true; };
            EngineHost.SceneLoaded += late;
        }
    }

    static GameObject Solid(string name, GameObject parent, float x, float y, float w, float h, int layer, bool trigger, string tag)
    {
        GameObject g = B.At(B.Obj(name, parent), x, y);
        B.Box(g, w, h, layer, trigger);
        g.tag = tag;
        return g;
    }

    static Text Label(string name, GameObject parent, float x, float y, string text)
    {
        Text t = B.Ui(name, parent, x, y, 400, 40, typeof(Text)).GetComponent<Text>();
        t.text = text;
        return t;
    }

    static GameObject Button(string name, GameObject parent, float x, float y, float w, float h, Type control)
    {
        return B.Ui(name, parent, x, y, w, h, typeof(Image), control);
    }

    // A stick's rectangle has its pivot at the bottom-right corner (x, y), as its scripts' maths expects; child 0 is the knob.
    static void Stick(string name, GameObject parent, float x, float y, Type control)
    {
        GameObject s = B.Ui(name, parent, x, y, 180, 180, typeof(Image), control);
        ((RectTransform)s.transform).pivot = new Vector2(1f, 0f);
        B.Ui("Knob", s, x, y, 60, 60, typeof(Image));   // at rest its anchoredPosition is zero
    }

    static void Perk<T>(GameObject gui, int n, float y, Action<T, GameObject> link) where T : Component
    {
        GameObject b = Button("Perk_" + n, gui, 1190, y, 140, 70, typeof(T));
        b.AddComponent<DeleteNotMultiplayer>();
        GameObject label = Label("Perk_" + n + " Text", gui, 1040, y, "Perk " + n).gameObject;
        label.AddComponent<DeleteNotMultiplayer>();
        link(b.GetComponent<T>(), label);
    }

    static GameObject Loading(string name, GameObject canvas, Type loader)
    {
        GameObject g = B.Ui(name, canvas, 640, 360, 1280, 720, typeof(Image), loader);
        B.Ui("Loading_Screen_Bg", g, 640, 200, 800, 30, typeof(Image), typeof(Loading_Screen_Bg)).GetComponent<Image>().fillAmount = 0f;
        Label("Loading_Screen_text", g, 640, 260, "Loading - 0%").gameObject.AddComponent<Loading_Screen_text>();
        return g;
    }
}
