// Builds the game's two scenes in code, the way the editor's scene files hold them: objects, their
// scripts and the fields set in the inspector. Art and sound are blank placeholders (named Sprites
// and AudioClips, no files).
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public const int Walls = 8, PlayerLayer = 10, WeaponLayer = 11, Opened = 12, Projectiles = 13;

    public static void Register()
    {
        Host.AddScene("Zelda", Zelda);
        Host.AddScene("Custom", Custom);
    }

    public static Sprite Art(string name) => new Sprite { name = name };

    public static AudioClip Sound(string name) => new AudioClip { name = name };

    public static GameObject Make(string name, float x, float y, string tag, params Type[] types)
    {
        var g = new GameObject(name, types) { tag = tag };
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    public static GameObject Asset(string name, string tag, params Type[] types)
    {
        var g = Host.Prefab(name);
        g.tag = tag;
        foreach (var t in types) g.AddComponent(t);
        return g;
    }

    /// <summary>Adds a box collider of the given size to g and returns g.</summary>
    public static GameObject Box(GameObject g, float w = 1, float h = 1, bool trigger = false)
    {
        var b = g.AddComponent<BoxCollider>();
        b.size = new Vector3(w, h, 1);
        b.isTrigger = trigger;
        return g;
    }

    /// <summary>A solid block with a sprite, such as a wall or a door.</summary>
    public static GameObject Block(string name, float x, float y, float w = 1, float h = 1, string tag = "Untagged", int layer = Walls)
    {
        var g = Box(Make(name, x, y, tag, typeof(SpriteRenderer)), w, h);
        g.layer = layer;
        return g;
    }

    /// <summary>A 16 by 11 room centred on x = cx, its floor rows y = 0 to 8; the side walls leave a doorway at y = 3.</summary>
    public static void Room(float cx)
    {
        Block("Wall", cx, -1, 16, 1);
        Block("Wall", cx, 9, 16, 1);
        foreach (float x in new[] { cx - 7.5f, cx + 7.5f })
        {
            Block("Wall", x, 0.5f, 1, 4);
            Block("Wall", x, 6.5f, 1, 6);
        }
    }

    public static GameObject Text(string name, params Type[] types)
    {
        var all = new Type[types.Length + 2];
        all[0] = typeof(RectTransform);
        all[1] = typeof(Text);
        types.CopyTo(all, 2);
        return Make(name, 0, 0, "Untagged", all);
    }

    public static GameObject Enemy(string name, params Type[] types)
    {
        var g = Box(Asset(name, "Enemy", typeof(Rigidbody)), 0.9f, 0.9f);
        foreach (var t in types) g.AddComponent(t);
        if (g.GetComponent<HasHealth>() is HasHealth health) health.lostHPSound = Sound("enemy_hit");
        return g;
    }

    /// <summary>
    /// What both scenes share: GameControl, the camera, the HUD and the player at (0,0), with
    /// Weapons or, in the custom level, createGhost.
    /// </summary>
    public static GameObject Common(bool custom = false)
    {
        Physics.IgnoreLayerCollision(PlayerLayer, Opened);
        Physics.IgnoreLayerCollision(PlayerLayer, WeaponLayer);
        Physics.IgnoreLayerCollision(Projectiles, Projectiles);
        var player = Box(Make("Player", 0, 0, "Player", typeof(Rigidbody)), 0.8f, 0.8f);
        foreach (var t in new[] { typeof(SpriteRenderer), typeof(Animator), typeof(ArrowKeyMovement), typeof(InputToAnimator),
                     typeof(PlayerStatus), typeof(HasHealth), typeof(Inventory), typeof(Collector), typeof(UnlockDoor) })
            player.AddComponent(t);
        player.layer = PlayerLayer;
        var inventory = player.GetComponent<Inventory>();
        var health = player.GetComponent<HasHealth>();
        health.lostHPSound = Sound("player_hit");
        var collector = player.GetComponent<Collector>();
        collector.rupeeCollectionSound = Sound("rupee");
        collector.keyCollectSound = Sound("key");
        collector.bombCollectSound = Sound("bomb");
        var movement = player.GetComponent<ArrowKeyMovement>();
        var status = player.GetComponent<PlayerStatus>();
        status.hasHealth = health;
        status.movement = movement;
        var doors = player.GetComponent<UnlockDoor>();
        doors.inventory = inventory;
        doors.spr_door_left = Art("door_left_open");
        doors.spr_door_right = Art("door_right_open");
        doors.spr_2door_left = Art("2door_left_open");
        doors.spr_2door_right = Art("2door_right_open");

        var control = Make("GameControl", 0, 0, "Untagged", typeof(GameControl)).GetComponent<GameControl>();
        control.player = player;
        control.inventory = inventory;
        control.offHandUI = Make("OffHand", 0, 0, "Untagged", typeof(RectTransform), typeof(Image));
        control.mainHandUI = Make("MainHand", 0, 0, "Untagged", typeof(RectTransform), typeof(Image));

        var camera = Make("Main Camera", 0, 0, "MainCamera", typeof(Camera), typeof(CameraController));
        camera.transform.position = new Vector3(0, 5.5f, -10);
        camera.GetComponent<CameraController>().player = player;

        Text("HP", typeof(HPDisplayer)).GetComponent<HPDisplayer>().hasHealth = health;
        Text("Rupees", typeof(RupeeDisplayer)).GetComponent<RupeeDisplayer>().inventory = inventory;
        Text("Keys", typeof(KeyDisplayer)).GetComponent<KeyDisplayer>().inventory = inventory;
        Text("Bombs", typeof(BombDisplayer)).GetComponent<BombDisplayer>().inventory = inventory;
        Text("Weapon", typeof(WeaponDisplayerText));
        var hearts = Make("Hearts", 0, 0, "Untagged", typeof(RectTransform), typeof(HealthDisplayer)).GetComponent<HealthDisplayer>();
        hearts.health = health;
        hearts.hearts = new Image[4];
        for (int i = 0; i < 4; i++) hearts.hearts[i] = Make("Heart" + i, 0, 0, "Untagged", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        hearts.fullHeart = Art("heart_full");
        hearts.halfHeart = Art("heart_half");
        hearts.emptyHeart = Art("heart_empty");
        Make("SidePanel", 0, 0, "Untagged", typeof(RectTransform), typeof(LerpToDesiredUIPosition));

        if (custom)
        {
            var ghost = Box(Asset("Ghost", "ghost", typeof(SpriteRenderer), typeof(ghostVanish)));
            Host.Set(player.AddComponent<createGhost>(), "ghostPrefab", ghost);
            return player;
        }
        var weapons = player.AddComponent<Weapons>();
        weapons.hasHealth = health;
        weapons.movement = movement;
        weapons.inventory = inventory;
        weapons.bombSpr = Art("bomb");
        weapons.boomerangSpr = Art("boomerang");
        weapons.bowSpr = Art("bow");
        var ball = Asset("SwordBall", "Untagged", typeof(Rigidbody), typeof(SpriteRenderer), typeof(ExplosionTimer));
        ball.layer = WeaponLayer;
        weapons.swordPrefab = Blade("Sword", true, ball);
        weapons.arrowPrefab = Blade("Arrow", false, ball);
        weapons.bombPrefab = Asset("Bomb", "Untagged", typeof(SpriteRenderer), typeof(Explode));
        weapons.bombPrefab.GetComponent<Explode>().dustCloud = Asset("Cloud", "Untagged", typeof(SpriteRenderer), typeof(cloud));
        // A solid box to be caught by the player and turned by walls, a trigger to hit enemies.
        weapons.boomerangPrefab = Box(Box(Asset("Boomerang", "Untagged", typeof(Rigidbody)), 0.5f, 0.5f), 0.8f, 0.8f, true);
        weapons.boomerangPrefab.AddComponent<SpriteRenderer>();
        weapons.boomerangPrefab.AddComponent<boomerangBehavior>();
        return player;
    }

    /// <summary>A square trigger to hit enemies, and a small solid box inside it that walls stop; the trigger meets an enemy a frame before the box would.</summary>
    static GameObject Blade(string name, bool isSword, GameObject ball)
    {
        var g = Box(Box(Asset(name, "Sword", typeof(Rigidbody), typeof(SpriteRenderer), typeof(SwordStrike)), 0.8f, 0.8f, true), 0.2f, 0.2f);
        g.layer = WeaponLayer;
        var strike = g.GetComponent<SwordStrike>();
        strike.isSword = isSword;
        strike.swordExplosionPrefab = ball;
        strike.swordHitSound = Sound("sword_hit");
        strike.swordLaunchSound = Sound("sword_launch");
        return g;
    }

    public static GameObject Pickup(string tag, float x, float y) => Box(Make(tag, x, y, tag, typeof(SpriteRenderer)), 0.5f, 0.5f, true);

    /// <summary>A pickup's prefab, for the scripts that drop or reveal one.</summary>
    public static GameObject Loot(string tag) => Box(Asset(tag, tag, typeof(SpriteRenderer)), 0.5f, 0.5f, true);

    /// <summary>The Stalfos prefab: a grid walker with 2 health that drops a rupee.</summary>
    public static GameObject Stalfos()
    {
        var stalfos = Enemy("Stalfos", typeof(SpriteRenderer), typeof(Animator), typeof(moveIntent), typeof(LinearMovement),
            typeof(StalfosMovement), typeof(HasHealth), typeof(EnemyStats), typeof(itemDrop));
        stalfos.GetComponent<HasHealth>().maxHealth = 2;
        Host.Set(stalfos.GetComponent<itemDrop>(), "itemPrefabs", new[] { Loot("rupee") });
        return stalfos;
    }

    static void Zelda()
    {
        Common();
        Room(0);
        Block("Wall", -7.5f, 3);
        foreach (var (tag, x, y) in new[] { ("rupee", 2f, 0f), ("5rupee", -2f, 0f), ("key", -4f, 0f), ("4bomb", -2f, 2f), ("restore_heart", -4f, 2f) })
            Pickup(tag, x, y);
        Block("Bow", -6, 6, 0.5f, 0.5f, "Untagged", 0).AddComponent<collectBow>().bowGet = Sound("bow_get");
        var hint = Box(Make("OldMan", 0, 6, "Untagged", typeof(OldManTextDisplay)), 2, 1, true).GetComponent<OldManTextDisplay>();
        hint.oldManText = Text("OldManText").GetComponent<Text>();
        var door = Block("Door", 7.5f, 3, 1, 1, "door_left");
        door.GetComponent<SpriteRenderer>().sprite = Art("door_left_locked");
        Box(Make("Transition", 8.5f, 3, "Transition"), 1, 1, true);

        Room(16);
        Block("TrapDoor", 23.5f, 3, 1, 1, "trapDoor", Opened);
        var stalfos = Stalfos();
        var room = Box(Make("Room2", 16, 3.5f, "Manager", typeof(enemySpawn), typeof(KeyHolder), typeof(lockDoor)), 14, 9, true);
        var spawn = room.GetComponent<enemySpawn>();
        Host.Set(spawn, "enemyPrefab", stalfos);
        Host.Set(spawn, "enemyPositions", new[] { new Vector3(16, 4, 0) });
        spawn.enemies = new GameObject[1];
        spawn.num_enemies = 1;
        Host.Set(room.GetComponent<KeyHolder>(), "keyPrefab", Loot("key"));
        Host.Set(room.GetComponent<lockDoor>(), "lockedDoor", Art("trapdoor_locked"));
        Host.Set(room.GetComponent<lockDoor>(), "unlockedDoor", Art("trapdoor_open"));
    }

    /// <summary>The custom Goriya's boomerang: a trigger to hit the player, a small solid box that a ghost stops.</summary>
    public static GameObject HyperBoomerang()
    {
        var hyper = Box(Box(Asset("HyperBoomerang", "hBoomerang", typeof(Rigidbody), typeof(EnemyStats), typeof(SpriteRenderer), typeof(hyperBoomerangBehavior)), 1, 1, true), 0.1f, 0.1f);
        hyper.layer = Projectiles;
        return hyper;
    }

    static void Custom()
    {
        Common(custom: true);
        Room(0);
        Block("Wall", -7.5f, 3);
        Block("Wall", 7.5f, 3);
        Box(Make("Button", -3, 2, "button", typeof(IsPressed)), 1, 1, true);
        Host.Set(Make("ButtonLock", -3, 4, "Untagged", typeof(buttonUnlockDoor)).GetComponent<buttonUnlockDoor>(), "unlockedDoor", Art("blockdoor_open"));
        Block("BlockDoor", -3, 8, 1, 1, "blockDoor");
        var fog = Box(Make("Fog", 5, 5.5f, "Untagged", typeof(FogControl)), 4, 5, true).GetComponent<FogControl>();
        Box(Make("FogButton", 6, 7, "Untagged", typeof(FogButton)), 1, 1, true).GetComponent<FogButton>().fog = fog;
        Text("FogText");
        var hyper = HyperBoomerang();
        var goriya = Block("CustomGoriya", -6.5f, -0.5f, 1, 1, "Enemy", 0);
        goriya.AddComponent<EnemyStats>();
        var thrower = goriya.AddComponent<CustomGoriya>();
        Host.Set(thrower, "boomerangPrefab", hyper);
        Host.Set(thrower, "current_orientation", "up");
    }
}
