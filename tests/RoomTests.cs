/*
 * Tests rooms and what a room controls: key doors, trap and boss doors, buttons, pushable blocks,
 * enemy visibility, key drops, cleared-room rewards, warps and a hint text. Room and ButtonDoor
 * build the fixtures that World.Scene's build callback puts next to the shared player. The asserts
 * read a door's state from its layer and sprite name. Layer 12 appears with an _open sprite, and 8
 * where the door stays shut.
 */
using UnityEngine;
using Xunit;
using static World;

public class RoomTests
{
    GameObject player;
    Inventory Inv => player.GetComponent<Inventory>();

    /// <summary>A room trigger at (x,0) with enemySpawn and the given scripts, its enemies Stalfos at positions.</summary>
    static GameObject Room(float x, float size, Vector3[] positions, float health, params System.Type[] types)
    {
        // A trigger box tagged Manager, size by size, centred at (x, 0).
        var room = Scenes.Box(Scenes.Make("Room", x, 0, "Manager", typeof(enemySpawn)), size, size, true);
        // The extra types go on the room object itself, so callers can fetch them with
        // room.GetComponent and set their fields.
        foreach (var t in types) room.AddComponent(t);
        var spawn = room.GetComponent<enemySpawn>();
        // enemyPrefab and enemyPositions are written through Host.Set; the other fields are
        // written directly.
        Host.Set(spawn, "enemyPrefab", StillStalfos(health));
        Host.Set(spawn, "enemyPositions", positions);
        // The enemies array and num_enemies are sized to positions, so an empty array gives a room
        // with no enemies to clear.
        spawn.enemies = new GameObject[positions.Length];
        spawn.num_enemies = positions.Length;
        return room;
    }

    /// <summary>Buttons at the given points, a buttonUnlockDoor at (0,2) and its block door at (0,doorY).</summary>
    static GameObject ButtonDoor(float doorY, params (float x, float y)[] buttons)
    {
        foreach (var (x, y) in buttons) Scenes.Box(Scenes.Make("Button", x, y, "button", typeof(IsPressed)), 1, 1, true);
        // The lock's unlockedDoor sprite is named open, which is what the door asserts compare
        // against.
        Host.Set(Scenes.Make("Lock", 0, 2, "Untagged", typeof(buttonUnlockDoor)).GetComponent<buttonUnlockDoor>(), "unlockedDoor", Scenes.Art("open"));
        return Scenes.Block("BlockDoor", 0, doorY, 1, 1, "blockDoor");
    }

    /// <summary>
    /// Returns null when the renderer has no sprite, which lets a shut door be asserted by a null
    /// sprite.
    /// </summary>
    static string Sprite(GameObject g) => g.GetComponent<SpriteRenderer>().sprite?.name;

    [Fact]
    public void AKeyOpensTheDoorItBumps()
    {
        GameObject door = null;
        player = Scene(() => door = Scenes.Block("Door", 1.5f, 0, 1, 1, "door_left"));
        Inv.key_count = 1;
        Press(KeyCode.RightArrow, 30);
        // Bumping the door spends the key, moves the door to layer 12 with its _open sprite, and
        // lets the player walk through past 2.5.
        Assert.Equal((0, 12, "door_left_open"), (Inv.key_count, door.layer, Sprite(door)));
        Assert.True(player.transform.position.x > 2.5f);
    }

    [Fact]
    public void KeyDoors_StayShutWithoutAKeyAndADoubleDoorOpensBothHalves()
    {
        GameObject right = null, left = null, upper = null, lower = null;
        player = Scene(() =>
        {
            right = Scenes.Block("Door", 1.5f, 0, 1, 1, "door_right");
            left = Scenes.Block("Double", -1.5f, 0, 1, 1, "2doors");
            upper = Scenes.Block("Half", -1.5f, 0.5f, 1, 0.5f, "2door_left");
            lower = Scenes.Block("Half", -1.5f, -0.5f, 1, 0.5f, "2door_right");
        });
        Press(KeyCode.RightArrow, 15);
        // With no key the right door keeps layer 8 and no sprite, and stops the player between 0.5
        // and 0.65.
        Assert.Equal((8, null), (right.layer, Sprite(right)));
        Assert.InRange(player.transform.position.x, 0.5f, 0.65f);
        Inv.key_count = 1;
        Press(KeyCode.LeftArrow, 40);
        // One key opens the double door and both of its halves, each to layer 12.
        Assert.Equal((12, 12, 12, 0), (left.layer, upper.layer, lower.layer, Inv.key_count));
        Assert.Equal(("2door_left_open", "2door_right_open"), (Sprite(upper), Sprite(lower)));
    }

    [Fact]
    public void EnteringLocksTheTrapDoorUntilTheEnemiesAreGone()
    {
        GameObject door = null;
        player = Scene(() =>
        {
            // A room from x 1 to 5 holding one Stalfos at (4, 0) with 1 health, so a single sword
            // hit clears it.
            var room = Room(3, 4, new[] { new Vector3(4, 0, 0) }, 1, typeof(lockDoor));
            Host.Set(room.GetComponent<lockDoor>(), "lockedDoor", Scenes.Art("locked"));
            Host.Set(room.GetComponent<lockDoor>(), "unlockedDoor", Scenes.Art("open"));
            // The trap door starts opened and lies outside the room box.
            door = Scenes.Block("TrapDoor", 6, 3, 1, 1, "trapDoor", Scenes.Opened);
        });
        Press(KeyCode.RightArrow, 8);
        // Eight steps take the player into the room, which locks the door: layer 8 and the locked
        // sprite.
        Assert.Equal((8, "locked"), (door.layer, Sprite(door)));
        Press(KeyCode.X, 30);
        Assert.Equal((12, "open"), (door.layer, Sprite(door)));
    }

    [Fact]
    public void ButtonsHeldByThePlayerAndAGhostOpenTheBlockDoor()
    {
        GameObject door = null;
        // A custom scene, so X leaves a ghost; the buttons sit one unit either side of the start.
        player = Scene(() => door = ButtonDoor(5, (1, 0), (-1, 0)), custom: true);
        Press(KeyCode.RightArrow);
        Press(KeyCode.X);
        Host.Step();
        // The ghost is asserted exactly on the right-hand button, and that single pressed button
        // leaves the door shut.
        Assert.Equal(new Vector3(1, 0, 0), GameObject.FindWithTag("ghost").transform.position);
        Assert.Equal(8, door.layer);
        Press(KeyCode.LeftArrow, 11);
        // Walking left onto the other button opens the door, with the ghost still holding the
        // first.
        Assert.Equal((12, "open"), (door.layer, Sprite(door)));
    }

    [Fact]
    public void Buttons_ReleaseWhenThePlayerStepsOff()
    {
        GameObject door = null;
        // The first button is under the player's start; the second, at (0, 8), is never pressed,
        // so the door cannot open.
        player = Scene(() => door = ButtonDoor(-5, (0, 0), (0, 8)));
        var button = GameObject.Find("Button").GetComponent<IsPressed>();
        Host.Step(2);
        Assert.True(button.pressed());
        Assert.Equal(8, door.layer);
        Press(KeyCode.RightArrow, 15);
        // After walking off, the first button reads released and the door is still shut.
        Assert.False(button.pressed());
        Assert.Equal(8, door.layer);
    }

    [Fact]
    public void TheBossDoorOpensWhenTheBossRoomIsCleared()
    {
        GameObject door = null;
        player = Scene(() =>
        {
            // A boss room with one 1-health enemy, whose aquamentusDoor opens the door tagged
            // aquamentusDoor.
            Host.Set(Room(3, 4, new[] { new Vector3(4, 0, 0) }, 1, typeof(aquamentusDoor)).GetComponent<aquamentusDoor>(), "unlockedDoor", Scenes.Art("open"));
            door = Scenes.Block("BossDoor", 6, 3, 1, 1, "aquamentusDoor");
        });
        Press(KeyCode.RightArrow, 8);
        Assert.Equal(8, door.layer);
        Press(KeyCode.X, 20);
        Assert.Equal((12, "open"), (door.layer, Sprite(door)));
    }

    [Fact]
    public void AClearedRoomsBlockIsPushedOnceAndGoesBackOnAReset()
    {
        GameObject block = null, door = null;
        player = Scene(() =>
        {
            // No enemies, so the room counts as cleared from the start; the block sits inside the
            // one-unit room box.
            var room = Room(2, 1, new Vector3[0], 1, typeof(unlockPushableBlock));
            Host.Set(room.GetComponent<unlockPushableBlock>(), "unlockedDoor", Scenes.Art("open"));
            Host.Set(room.GetComponent<unlockPushableBlock>(), "pushSound", Scenes.Sound("push"));
            block = Scenes.Block("Block", 2, 0, 1, 1, "pushable");
            Scenes.Block("Far", 4, 0, 1, 1, "pushable");
            door = Scenes.Block("BlockDoor", 0, 5, 1, 1, "blockDoor");
        });
        Press(KeyCode.RightArrow, 20);
        Host.Step(40);
        // Halfway through the push the block is between 2.2 and 2.8, so it slides rather than
        // jumps.
        Assert.InRange(block.transform.position.x, 2.2f, 2.8f);
        Host.Step(40);
        // The push moves the block exactly one unit and opens the block door.
        Assert.Equal(new Vector3(3, 0, 0), block.transform.position);
        Assert.Equal((12, "open"), (door.layer, Sprite(door)));
        // Far, a pushable block outside the room, gets no CanPush.
        Assert.Null(GameObject.Find("Far").GetComponent<CanPush>());
        GameControl.instance.objectReset();
        // objectReset puts the pushed block back at its starting x of 2.
        Assert.Equal(new Vector3(2, 0, 0), block.transform.position);
    }

    [Fact]
    public void RoomEnemiesShowOnlyWhileThePlayerIsInside()
    {
        enemySpawn spawn = null;
        player = Scene(() => spawn = Room(4, 4, new[] { new Vector3(4, 1, 0), new Vector3(4, -1, 0) }, 1).GetComponent<enemySpawn>());
        Host.Step();
        // Both enemies start inactive because the room, spanning x 2 to 6, does not contain the
        // player.
        Assert.False(spawn.enemies[0].activeSelf || spawn.enemies[1].activeSelf);
        Press(KeyCode.RightArrow, 20);
        Assert.True(spawn.enemies[0].activeSelf && spawn.enemies[1].activeSelf);
        // Showing the enemies does not change num_enemies.
        Assert.Equal(2, spawn.num_enemies);
        Press(KeyCode.LeftArrow, 30);
        // Walking back out hides them again.
        Assert.False(spawn.enemies[0].activeSelf || spawn.enemies[1].activeSelf);
    }

    [Fact]
    public void ARandomEnemyCarriesTheKeyAndDropsItWhenItDies()
    {
        enemySpawn spawn = null;
        // A fixed seed makes the choice of key carrier repeatable.
        Random.InitState(3);
        player = Scene(() => spawn = Room(4, 6, new[] { new Vector3(3, 0, 0), new Vector3(3, 2, 0) }, 1, typeof(KeyHolder)).GetComponent<enemySpawn>());
        Host.Set(spawn.GetComponent<KeyHolder>(), "keyPrefab", Scenes.Loot("key"));
        Host.Step();
        var key = GameObject.Find("key(Clone)");
        // The key is not created until the player enters the room.
        Assert.Null(key);
        Press(KeyCode.RightArrow, 10);
        key = GameObject.Find("key(Clone)");
        Assert.Equal("Untagged", key.tag);
        // While carried, the key is untagged and parented to its enemy.
        var holder = key.transform.parent.gameObject;
        holder.GetComponent<HasHealth>().loseHealth(1);
        Host.Step(2);
        Assert.True(holder == null);
        // After the carrier dies, the key survives and is tagged key, so it can be picked up.
        Assert.Equal("key", key.tag);
        player.transform.position = key.transform.position;
        Host.Step();
        Assert.Equal(1, Inv.key_count);
    }

    [Fact]
    public void Rewards_AppearWhenTheRoomIsCleared()
    {
        player = Scene(() =>
        {
            // The key room needs its one enemy killed, and the key then appears at keyPosition (5,
            // 3).
            var keys = Room(4, 4, new[] { new Vector3(4, 0, 0) }, 1, typeof(KeyManager));
            Host.Set(keys.GetComponent<KeyManager>(), "collectablePrefab", Scenes.Loot("key"));
            Host.Set(keys.GetComponent<KeyManager>(), "keyPosition", new Vector3(5, 3, 0));
            // The boomerang room has no enemies, so its reward appears without any fight.
            var boomerang = Room(-4, 4, new Vector3[0], 1, typeof(BoomerangManager));
            Host.Set(boomerang.GetComponent<BoomerangManager>(), "collectablePrefab", Scenes.Loot("BoomerangPickup"));
        });
        Host.Step(2);
        // The boomerang pickup is asserted at (15.5, 39), not at the room's own position.
        Assert.Equal(new Vector3(15.5f, 39, 0), GameObject.FindWithTag("BoomerangPickup").transform.position);
        // No key exists until its room is cleared.
        Assert.Null(GameObject.FindWithTag("key"));
        Press(KeyCode.RightArrow, 20);
        Press(KeyCode.X, 20);
        Assert.Equal(new Vector3(5, 3, 0), GameObject.FindWithTag("key").transform.position);
    }

    [Fact]
    public void WarpsMoveThePlayerAndCameraIntoAndOutOfTheBowRoom()
    {
        player = Scene(() =>
        {
            Scenes.Box(Scenes.Make("In", 1.5f, 0, "Untagged", typeof(toBowRoom)), 1, 1, true);
            Scenes.Box(Scenes.Make("Out", -20.5f, 53.5f, "Untagged", typeof(exitBowRoom)), 1, 1, true);
        });
        Press(KeyCode.RightArrow, 8);
        // The toBowRoom trigger places the player at (-20.5, 52) and the camera at (-16, 49.5).
        Assert.Equal(new Vector3(-20.5f, 52, 0), player.transform.position);
        // The exit trigger sits 1.5 above that landing spot, so pressing up reaches it.
        Assert.Equal(new Vector3(-16, 49.5f, -10), Camera.main.transform.position);
        Press(KeyCode.UpArrow, 8);
        // The exit trigger places the player at (-17.5, 60) and the camera at (-16, 60.5).
        Assert.Equal(new Vector3(-17.5f, 60, 0), player.transform.position);
        Assert.Equal(new Vector3(-16, 60.5f, -10), Camera.main.transform.position);
    }

    [Fact]
    public void TheOldMansHintShowsWhileThePlayerStandsInIt()
    {
        UnityEngine.UI.Text text = null;
        player = Scene(() =>
        {
            var hint = Scenes.Box(Scenes.Make("OldMan", 2, 0, "Untagged", typeof(OldManTextDisplay)), 1, 1, true);
            text = Scenes.Text("Hint").GetComponent<UnityEngine.UI.Text>();
            hint.GetComponent<OldManTextDisplay>().oldManText = text;
        });
        Host.Step();
        // The hint is hidden before the player reaches the trigger at x 2.
        Assert.False(text.enabled);
        Press(KeyCode.RightArrow, 15);
        Assert.True(text.enabled);
        // While shown, the text is the fixed two-line hint.
        Assert.Equal("EASTMOST PENINSULA\nIS THE SECRET", text.text);
        Press(KeyCode.RightArrow, 15);
        // Walking past the trigger hides the text again.
        Assert.False(text.enabled);
    }
}
