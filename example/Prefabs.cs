using System;
using UnityEngine;
using UnityEngine.UI;

// The game's prefabs, built in code as the scripts' paths, child indices, names, tags and layers require.
public static class Prefabs
{
    // Layers the scripts' masks name: players 8 (enemy blades, blasts), enemies 10 (the player's blade); floors are 11.
    const int PlayerLayer = 8, EnemyLayer = 10;
    // Characters fall five times as fast as the rest, so a jump of 21 rises about 4.5 units: onto a platform.
    const float CharacterGravity = 5f;
    public static GameObject Player, PlayerM, Enemy, Bullet, Grenade, HandGrenade, FlashBomb, SmokeBomb, Mine,
        Blood, Blast, Smoke, HealthNumber, AccessPoint, WeaponBlock;

    static readonly string[] Looks = { "Player cat 1/cat 1", "Player ninja 1/ninja 1", "Player panda 1/Panda 1", "Player zombie 1/zombie 1", "Player stickman 1/Player_Animation" };
    // Weapons 1..5 (body children 2..6), named as ShootBullet's achievements read them; 3 and 4 fire grenades.
    static readonly string[] Guns = { "Stickman_gun_0", "gun 2_0", "rocketlauncher_0", "rocketlaunch_0", "shortgun_0" };
    static readonly float[] Delays = { 0.15f, 0.4f, 1f, 1.5f, 0.8f };

    public static void Make()
    {
        foreach (string l in Looks) Resources.Register("Override_Animators/" + l, new RuntimeAnimatorController { name = l.Substring(l.IndexOf('/') + 1) });
        Blood = Art("Blood", 0.5f);
        Blast = Art("Blast", 8f);
        Smoke = Art("Smoke", 8f);
        HealthNumber = EngineHost.Prefab(() => At(Build.Obj("Health Number", null, typeof(RectTransform), typeof(Text)), 0f, 0.6f));
        Bullet = Shot("Bullet", 1f, g => Build.Add<Bullet_Hit>(g, b => b.blood = Blood));
        Bullet.GetComponent<Rigidbody2D>().gravityScale = 0f;   // bullets fly straight
        Grenade = Shot("Grenade", 1f, g => Build.Add<Grenade_hit_and_blast>(g, b => b.blast = Blast));
        HandGrenade = Shot("Hand Grenade", 3f, g => Build.Add<greanade_throw>(g, b => b.blast = Blast));
        FlashBomb = Shot("Flash Bomb", 3f, g => Build.Add<flash_bomb>(g, b => b.blast = Blast));
        SmokeBomb = Shot("Smoke Bomb", 3f, g => Build.Add<smoke_bomb>(g, b => b.blast = Smoke));
        Mine = Shot("Mine", 3f, g => Build.Add<mine>(g, b => b.blast = Blast));
        AccessPoint = Pickup("Access Point", typeof(Cube_SyncPosition));
        WeaponBlock = Pickup("Weapon Block", typeof(Player_Pick_Weapon));
        WeaponBlock.GetComponent<Player_Pick_Weapon>().weapon_sprite = new Sprite[6];

        Player = EngineHost.Prefab(() =>
        {
            GameObject root = Character("Player", "Player_Body", PlayerLayer, "Player", typeof(playercontroller));
            root.tag = "Player";
            Build.Add<Weapon_Select_In_Player>(root, w => w.selected_Weapon = 1);
            Build.Add<PlayerDefaultResources>(root);
            for (int i = 0; i < 5; i++)
                Build.Add<ShootBullet>(Weapon(root, i + 1, Guns[i], typeof(AudioSource)), s => { s.bulls = Shots(i); s.shootDelay = Delays[i]; s.isshortgun = i == 4; s.propulsionForce = 20f; });
            Weapon(root, 6, "Sword", typeof(SpriteRenderer), typeof(AudioSource), typeof(SwordMove), typeof(SwordHit));
            return root;
        });
        Resources.Register("Players_Prefab/Player", Player);

        Enemy = EngineHost.Prefab(() =>
        {
            GameObject root = Character("Enemy", "Enemy_Body", EnemyLayer, null, typeof(Enemy_Movement_AI));
            for (int i = 0; i < 5; i++)
                Build.Add<Enemy_Gun_Shoot>(Weapon(root, i + 1, Guns[i], typeof(AudioSource)), s => { s.bulls = Shots(i); s.isshortgun = i == 4; s.propulsionForce = 20f; });
            Weapon(root, 6, "Sword", typeof(SpriteRenderer), typeof(SwordHit_E));
            return root;
        });

        PlayerM = EngineHost.Prefab(() =>
        {
            GameObject root = Character("PlayerM", "Player_Body", PlayerLayer, "Player", typeof(animatorController_M), typeof(playercntroller_M));
            GameObject body = root.transform.GetChild(0).gameObject;
            body.tag = "Player";
            // The body box is a trigger (grenade blasts, access point, weapon block); the root box takes bullets, mines and blades.
            body.GetComponent<BoxCollider2D>().isTrigger = true;
            Build.Box(root, 1f, 2f, PlayerLayer).offset = new Vector2(0f, 1f);
            Build.Add<Player_SyncController>(root);
            Build.Add<Player_SyncWeaponAndShoot>(root, s => s.weaponSelected = 1);
            Build.Add<PlayerName>(root);
            Build.Add<PlayerDefaultResources>(root);
            Build.Add<Weapon_Select_In_Player>(root, w => w.selected_Weapon = 1);
            for (int i = 0; i < 5; i++)
                Build.Add<ShootBullet_M>(Weapon(root, i + 1, Guns[i], typeof(AudioSource)), s => { s.bulls = Shots(i); s.shootDelay = Delays[i]; s.isshortgun = i == 4; s.propulsionForce = 20f; });
            Weapon(root, 6, "Sword", typeof(SpriteRenderer), typeof(AudioSource), typeof(SwordMove_M), typeof(Sword_Hit_M));
            // Weapons 7..11 do not exist; empty children keep the perk weapons 12..15 at children 13..16.
            for (int n = 7; n <= 11; n++) Build.Obj("Unused " + n, body).SetActive(false);
            string[] perks = { "Smoke", "Grenade", "Stun", "Mine" };
            for (int n = 12; n <= 15; n++)
                Build.Add<Throw_Perks>(Weapon(root, n, perks[n - 12]), t => { t.smoke = Five(SmokeBomb); t.grenade = Five(HandGrenade); t.stun = Five(FlashBomb); t.mine = Five(Mine); t.shootDelay = 1f; });
            return root;
        });
    }

    static GameObject At(GameObject g, float x, float y) { g.transform.localPosition = new Vector3(x, y, 0f); return g; }
    static GameObject[] Five(GameObject g) { return new[] { g, g, g, g, g }; }
    static GameObject[] Shots(int gun) { return Five(gun == 2 || gun == 3 ? Grenade : Bullet); }

    static GameObject Art(string name, float size)
    {
        return EngineHost.Prefab(() => { GameObject g = Build.Obj(name, null, typeof(SpriteRenderer)); g.transform.localScale = new Vector3(size, size, 1f); return g; });
    }

    // A projectile moved by velocity: a tiny solid box, so pellets fired together part before they could touch.
    static GameObject Shot(string name, float mass, Action<GameObject> init)
    {
        return EngineHost.Prefab(() =>
        {
            GameObject g = Build.Obj(name, null, typeof(SpriteRenderer));
            Build.Add<Rigidbody2D>(g, r => r.mass = mass);
            Build.Box(g, 0.06f, 0.06f);
            init(g);
            return g;
        });
    }

    // Placed at a spawn point (on a floor's top): the trigger box reaches into the floor, so its script drops the body at once.
    static GameObject Pickup(string name, Type script)
    {
        return EngineHost.Prefab(() =>
        {
            GameObject g = Build.Obj(name, null, typeof(SpriteRenderer), typeof(Rigidbody2D), script);
            Build.Box(g, 2f, 3f, 0, true);
            return g;
        });
    }

    // Root (Rigidbody2D, the "Selected Weapon" Animator) > 0 body (tag_ground, tag_Celi, weapons from child 2), 1 "Health" > 0 Life bar.
    // The pivot is at the feet, as the scripts' rays expect: the 2-unit body stands above it.
    static GameObject Character(string name, string bodyName, int layer, string barTag, params Type[] controllers)
    {
        GameObject root = Build.Obj(name, null, typeof(Rigidbody2D), typeof(Animator));
        root.GetComponent<Rigidbody2D>().gravityScale = CharacterGravity;
        root.GetComponent<Animator>().SetInteger("Selected Weapon", 1);
        GameObject body = Build.Obj(bodyName, root, typeof(Animator), typeof(SpriteRenderer), typeof(animatorcontroller), typeof(Player_Health));
        foreach (Type t in controllers) body.AddComponent(t);
        body.GetComponent<Player_Health>().health_anim = HealthNumber;
        Build.Box(body, 1f, 2f, layer).offset = new Vector2(0f, 1f);
        At(Build.Obj("tag_ground", body), 0f, -0.2f);
        At(Build.Obj("tag_Celi", body), 0f, 2.2f);
        GameObject health = At(Build.Obj("Health", root, typeof(RectTransform)), 0f, 2.6f);
        GameObject bar = Build.Obj("Life", health, typeof(RectTransform), typeof(Image), typeof(Life));
        if (barTag != null) bar.tag = barTag;
        return root;
    }

    // A weapon child of the body at its middle, shown by the root Animator's "Selected Weapon" (the stand-in for the animation assets).
    static GameObject Weapon(GameObject root, int number, string name, params Type[] types)
    {
        GameObject w = At(Build.Obj(name, root.transform.GetChild(0).gameObject, types), 0f, 1f);
        w.SetActive(false);
        ShowWhen.On(root.GetComponent<Animator>(), "Selected Weapon", number, false, w);
        return w;
    }
}
