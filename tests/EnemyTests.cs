/*
 * Exercise enemy, trap, ghost, fog and effect scripts on the stub engine. Each test builds a scene
 * through the World and Scenes helpers, steps frames with Host, and checks positions, velocities,
 * animator flags, health and how many objects exist. Seeds given to Random.InitState fix the
 * scripts' random choices, so the asserted positions and counts can be repeated. With the stub's
 * fixed deltaTime of 0.02 s, 50 frames are one second of game time. The player field is set
 * whenever Room or Scene builds a scene and is read through Health.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static World;
using Random = UnityEngine.Random;

public class EnemyTests
{
    /// <summary>
    /// Assigned from the value Room or Scene returns. Health reads its HasHealth, so it is usable
    /// only after a scene is built.
    /// </summary>
    GameObject player;
    HasHealth Health => player.GetComponent<HasHealth>();

    /// <summary>
    /// Spawns an enemy prefab at (x, y) that carries the walker components plus the one movement
    /// script kind. The prefab is named after kind's type, so a Stalfos walker is named
    /// StalfosMovement.
    /// </summary>
    static GameObject Walker(Type kind, float x, float y) =>
        Spawn(Scenes.Enemy(kind.Name, typeof(SpriteRenderer), typeof(Animator), typeof(moveIntent), typeof(LinearMovement), kind, typeof(HasHealth), typeof(EnemyStats)), x, y);

    /// <summary>Where each walker comes to rest, each time it stops, over the given frames.</summary>
    static List<Vector3>[] Stops(int frames, params GameObject[] walkers)
    {
        // One list per walker, in the order the walkers were passed.
        var stops = walkers.Select(_ => new List<Vector3>()).ToArray();
        for (int i = 0; i < frames; i++)
        {
            Host.Step();
            for (int w = 0; w < walkers.Length; w++)
            {
                var p = walkers[w].transform.position;
                // Records a rest once: a still walker adds its spot only when that spot differs
                // from its last recorded stop. GetComponent<Rigidbody>() must find a body,
                // although Walker lists none itself.
                if (walkers[w].GetComponent<Rigidbody>().velocity == Vector3.zero && (stops[w].Count == 0 || stops[w][^1] != p)) stops[w].Add(p);
            }
        }
        return stops;
    }

    /// <summary>A room centred on (0, 3.5) with the player out of the way.</summary>
    void Room(Action build) => player = Scene(() => { Scenes.Room(0); build(); });

    /// <summary>
    /// Accepts x on half units and y on whole units within |x| &lt; 7 and 0 ≤ y ≤ 8, compared
    /// exactly. (2.5, 4) passes, (2.25, 4) fails on x and (1, 9) fails on the bound.
    /// </summary>
    static bool OnGrid(Vector3 p) => p.x * 2 == Mathf.Round(p.x * 2) && p.y == Mathf.Round(p.y) && Mathf.Abs(p.x) < 7 && p.y >= 0 && p.y <= 8;

    [Fact]
    public void GridWalkersWalkStraightRunsAndRestOnTheGrid()
    {
        Random.InitState(5);
        GameObject stalfos = null;
        Room(() => stalfos = Walker(typeof(StalfosMovement), 3, 4));
        // Moves the player near the top of the room, out of the walker's way.
        player.transform.position = new Vector3(0, 7, 0);
        // flipX is read before stepping, so the next assert shows the sprite flipped within the
        // first 5 frames.
        bool flip = stalfos.GetComponent<SpriteRenderer>().flipX;
        Host.Step(5);
        Assert.NotEqual(flip, stalfos.GetComponent<SpriteRenderer>().flipX);
        // 1500 frames are 30 s. The walker needs at least 3 rests, each on the grid, and each pair
        // of successive rests must share an x or a y, which is a straight run.
        var stops = Stops(1500, stalfos)[0];
        Assert.True(stops.Count >= 3);
        Assert.All(stops, p => Assert.True(OnGrid(p), p.ToString()));
        Assert.All(stops.Zip(stops.Skip(1)), s => Assert.True(s.First.x == s.Second.x || s.First.y == s.Second.y));
    }

    [Fact]
    public void Walkers_KeepOffAdjacentWallsTheGelsCapAndAStun()
    {
        Random.InitState(2);
        GameObject boxed = null, gel = null, stunned = null;
        Room(() =>
        {
            // The first stalfos starts with walls on both sides at x 3 and 5, so its first rest
            // keeping x 4 shows it never walked into them.
            boxed = Walker(typeof(StalfosMovement), 4, 4);
            Scenes.Block("Wall", 3, 4);
            Scenes.Block("Wall", 5, 4);
            gel = Walker(typeof(GelMovement), -3, 4);
            stunned = Walker(typeof(StalfosMovement), 0, 2);
        });
        player.transform.position = new Vector3(0, 7, 0);
        // One frame passes before the third walker is stunned, and it must then stay at (0, 2) for
        // 45 frames, 0.9 s.
        Host.Step();
        stunned.GetComponent<moveIntent>().stun();
        Host.Step(45);
        Assert.Equal(new Vector3(0, 2, 0), stunned.transform.position);
        // The gel needs at least 4 rests, with no two successive rests more than 1.01 apart, so
        // each run is capped at one tile. The extra 0.01 allows for float error.
        var stops = Stops(600, boxed, gel);
        Assert.Equal(4, stops[0][0].x);
        Assert.True(stops[1].Count >= 4);
        Assert.All(stops[1].Zip(stops[1].Skip(1)), s => Assert.True(Vector3.Distance(s.First, s.Second) <= 1.01f));
        // After 646 frames in all, the stunned walker has left its spot, so the stun wears off.
        Assert.NotEqual(new Vector3(0, 2, 0), stunned.transform.position);
    }

    [Fact]
    public void MoveAway_TurnsTheFacingAndStopsOnContact()
    {
        GameObject walker = null;
        World.Load(() =>
        {
            // A walker with moveAway and no grid movement script, with a wall two units above it.
            walker = Scenes.Box(Scenes.Make("Walker", 0, 0, "Enemy", typeof(Rigidbody), typeof(SpriteRenderer), typeof(Animator), typeof(moveIntent), typeof(moveAway)));
            Scenes.Block("Wall", 0, 2);
        });
        var intent = walker.GetComponent<moveIntent>();
        var anim = walker.GetComponent<Animator>();
        // One frame passes before startMovement, and then the velocity is set by hand, so the
        // facing follows the velocity the test gives.
        Host.Step();
        intent.startMovement();
        walker.GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 0);
        Host.Step();
        Assert.True(anim.GetBool("facingSide") && walker.GetComponent<SpriteRenderer>().flipX);
        // With more vertical speed, 5, than horizontal, -1, the facing must turn up after 3
        // frames, with facingSide cleared and the sprite unflipped.
        walker.GetComponent<Rigidbody>().velocity = new Vector3(-1, 5, 0);
        Host.Step(3);
        Assert.True(anim.GetBool("facingUp") && !anim.GetBool("facingSide") && !walker.GetComponent<SpriteRenderer>().flipX);
        // At 5 units a second, 0.1 a frame, the walker closes on the wall above. After these 10
        // frames it must have stopped, with isMoving false and its velocity zeroed.
        Host.Step(10);
        Assert.False(intent.isMoving());
        Assert.Equal(Vector3.zero, walker.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void KeeseFlyStepsSizedByTheRoomAndRestOneToTwoSeconds()
    {
        Random.InitState(1);
        GameObject keese = null;
        Room(() => keese = Spawn(Scenes.Enemy("Keese", typeof(Animator), typeof(KeeseMovement)), 2, 4));
        player.transform.position = new Vector3(0, 20, 0);
        var rb = keese.GetComponent<Rigidbody>();
        // Groups successive frames with identical velocity into runs, so each run is one flight or
        // one rest.
        var runs = new List<(Vector3 v, int frames)>();
        for (int i = 0; i < 2000; i++)
        {
            Host.Step();
            if (runs.Count > 0 && runs[^1].v == rb.velocity) runs[^1] = (rb.velocity, runs[^1].frames + 1);
            else runs.Add((rb.velocity, 1));
        }
        // The first and last runs are dropped because the 2000 frames may cut them short.
        var rests = runs.Skip(1).SkipLast(1).Where(r => r.v == Vector3.zero).ToArray();
        var flights = runs.Skip(1).SkipLast(1).Where(r => r.v != Vector3.zero).ToArray();
        Assert.True(rests.Length >= 6);
        // 1 to 2 s is 50 to 100 frames, and the range allows a frame or two of slack on each side.
        Assert.All(rests, r => Assert.InRange(r.frames, 49, 102));
        Assert.All(flights, f => Assert.InRange(f.frames, 30, 400));
        // At least one flight must move on both axes, so diagonal steps occur.
        Assert.Contains(flights, f => f.v.x != 0 && f.v.y != 0);
    }

    static GameObject Goriya(float x, float y)
    {
        var prefab = Scenes.Enemy("Goriya", typeof(SpriteRenderer), typeof(Animator), typeof(moveIntent), typeof(LinearMovement), typeof(GoriyaMovement), typeof(HasHealth), typeof(EnemyStats));
        // The Goriya prefab gets a 0.5 by 0.5 boomerang asset before it is spawned.
        prefab.GetComponent<GoriyaMovement>().boomerangPrefab = Scenes.Box(Scenes.Asset("GoriyaBoomerang", "Untagged", typeof(Rigidbody), typeof(enemyBoomerangBehavior)), 0.5f, 0.5f, true);
        return Spawn(prefab, x, y);
    }

    [Fact]
    public void AGoriyaThrowsItsBoomerangSevenOutAndWalksWhenItIsBack()
    {
        Random.InitState(4);
        GameObject goriya = null;
        Room(() => goriya = Goriya(0, 4));
        player.transform.position = new Vector3(5, 8, 0);
        GameObject boomerang = null;
        // Steps up to 3000 frames, until a boomerang copy can be found by name.
        for (int i = 0; i < 3000 && !boomerang; i++)
        {
            Host.Step();
            boomerang = GameObject.Find("GoriyaBoomerang(Clone)");
        }
        Vector3 from = goriya.transform.position;
        // The boomerang appears one unit from the goriya, to three decimal places, and the
        // goriya's movement is blocked while it is out.
        Assert.Equal(1, Vector3.Distance(from, boomerang.transform.position), 3);
        Assert.True(goriya.GetComponent<GoriyaMovement>().boomerangSpawned);
        Assert.False(goriya.GetComponent<moveIntent>().allowMovement());
        float far = 0;
        // Follows the boomerang for at most 150 frames, 3 s, while it exists. It tracks the
        // farthest distance and checks that the goriya never moves.
        for (int i = 0; i < 150 && boomerang; i++)
        {
            far = Math.Max(far, Vector3.Distance(from, boomerang.transform.position));
            Assert.Equal(from, goriya.transform.position);
            Host.Step();
        }
        // Seven units out, within 0.2. The boomerang is then destroyed, which the stub's ==
        // reports as equal to null.
        Assert.InRange(far, 6.8f, 7.2f);
        Assert.True(boomerang == null);
        // One frame later movement is allowed again, and the goriya must then rest at least twice
        // in 12 s.
        Host.Step();
        Assert.True(goriya.GetComponent<moveIntent>().allowMovement());
        Assert.True(Stops(600, goriya)[0].Count >= 2);
    }

    [Fact]
    public void Goriya_FacingAWallDoesNotThrow()
    {
        Room(() =>
        {
            Goriya(0, 4);
            // Walls on all four neighbouring tiles, and no boomerang may appear within 200 frames.
            foreach (var (x, y) in new[] { (0, 5), (0, 3), (-1, 4), (1, 4) }) Scenes.Block("Wall", x, y);
        });
        Host.Step(200);
        Assert.Null(GameObject.Find("GoriyaBoomerang(Clone)"));
    }

    [Fact]
    public void TheBossGlidesFiresVolleysAndLoopsItsSound()
    {
        GameObject boss = null;
        player = Scene(() =>
        {
            boss = Scenes.Block("Aquamentus", 6, 0, 1, 1, "Enemy", 0);
            var attack = boss.AddComponent<AquaAttack>();
            boss.AddComponent<AudioSource>();
            attack.attackSound = Scenes.Sound("roar");
            attack.fireballPrefab = Scenes.Box(Scenes.Asset("Fireball", "Untagged", typeof(Rigidbody), typeof(EnemyProjectile)), 0.5f, 0.5f, true);
            attack.fireballPrefab.layer = Scenes.Projectiles;
        });
        // After one frame the roar loops and the first volley of 3 fireballs is out.
        Host.Step();
        var sound = boss.GetComponent<AudioSource>();
        Assert.True(sound.isPlaying && sound.loop && sound.clip.name == "roar");
        Assert.Equal(3, Count("Fireball(Clone)"));
        // 126 frames in, the boss has glided 2 units left to x 4, the player still has 5 health,
        // and 2 of the 3 fireballs remain.
        Host.Step(125);
        Assert.Equal(4, boss.transform.position.x, 3);
        Assert.Equal(5, Health.health);
        Assert.Equal(2, Count("Fireball(Clone)"));
        // 50 frames later a second volley makes 5 fireballs, and 130 more bring the boss back to x
        // 6.
        Host.Step(50);
        Assert.Equal(5, Count("Fireball(Clone)"));
        Host.Step(130);
        Assert.Equal(6, boss.transform.position.x, 3);
    }

    [Fact]
    public void WallmasterShowsUpLoopsAndCarriesThePlayerBackToTheStart()
    {
        GameObject hand = null;
        player = Scene(() =>
        {
            hand = Scenes.Box(Scenes.Box(Scenes.Make("Wallmaster", 3.5f, 1, "Untagged", typeof(SpriteRenderer), typeof(WallmasterControl)), 6, 6, true));
        });
        player.transform.position = new Vector3(3, 3, 0);
        // The camera is moved away, so the later assert can show it reset to (0, 5.5, -10).
        Camera.main.transform.position = new Vector3(16, 5.5f, -10);
        Host.Step();
        Assert.True(hand.GetComponent<SpriteRenderer>().enabled);
        // After 61 frames the hand holds the player: control is off and the player sits exactly at
        // the hand's position.
        Host.Step(60);
        Assert.False(player.GetComponent<ArrowKeyMovement>().controlEnabled);
        Assert.Equal(hand.transform.position, player.transform.position);
        // 35 frames later the player is at the origin, the camera is back and control returns.
        Host.Step(35);
        Assert.Equal(Vector3.zero, player.transform.position);
        Assert.Equal(new Vector3(0, 5.5f, -10), Camera.main.transform.position);
        Assert.True(player.GetComponent<ArrowKeyMovement>().controlEnabled);
        // After 250 more frames the hand is back at its start and hidden again.
        Host.Step(250);
        Assert.Equal(new Vector3(3.5f, 1, 0), hand.transform.position);
        Assert.False(hand.GetComponent<SpriteRenderer>().enabled);
    }

    /// <summary>A blade trap at (x,y) with both sensors, and an arming trigger around the player if armed.</summary>
    static GameObject Trap(float x, float y, bool armed, float speed = 200)
    {
        var trap = Scenes.Box(Scenes.Make("Trap", x, y, "BladeTrap", typeof(Rigidbody), typeof(EnemyStats), typeof(bladeTrap)), 1, 1, true);
        // The speed is written by field name through Host.Set.
        Host.Set(trap.GetComponent<bladeTrap>(), "speed", speed);
        // The stub's parent setter keeps the world position, so each sensor stays at (x, y) and
        // its localPosition becomes zero.
        foreach (var sensor in new[] { typeof(detectPlayer_horizontal), typeof(detectPlayer_vertical) })
            Scenes.Box(Scenes.Make(sensor.Name, x, y, "Untagged", sensor), 1, 1, true).transform.parent = trap.transform;
        // The arming trigger is a 2 by 2 box at the origin.
        if (armed) Scenes.Box(Scenes.Make("Arm", 0, 0, "Untagged", typeof(activateTraps)), 2, 2, true);
        return trap;
    }

    [Fact]
    public void AnArmedBladeTrapDartsAtThePlayerAndComesBackAtHalfSpeed()
    {
        GameObject trap = null;
        player = Scene(() => trap = Trap(4, 0, true, 25));
        // Two frames after the scene starts, the trap is already moving.
        Host.Step(2);
        Assert.True(trap.GetComponent<bladeTrap>().moving);
        Host.Step(8);
        // Eight frames later the player still has 5 health and the trap has kept to y = 0.
        Assert.Equal(5, Health.health);
        Assert.Equal(0, trap.transform.position.y);
        Host.Step(4);
        // The trap is now on its way back. Half of 25 is 12.5 a second, 0.25 a frame, so 2 frames
        // add 0.5 to x.
        float x = trap.transform.position.x;
        Host.Step(2);
        Assert.Equal(x + 0.5f, trap.transform.position.x, 3);
        // 20 more frames end it exactly at its home, (4, 0).
        Host.Step(20);
        Assert.Equal(new Vector3(4, 0, 0), trap.transform.position);
    }

    [Fact]
    public void BladeTraps_StayUnarmedKeepTheirCourseAndGoHomeOnAGhost()
    {
        GameObject idle = null, trap = null;
        // An unarmed trap at speed 10 must not move in 10 frames.
        player = Scene(() => idle = Trap(0, -3, false, 10));
        Host.Step(10);
        Assert.Equal(new Vector3(0, -3, 0), idle.transform.position);
        player = Scene(() => trap = Trap(4, 0, true, 10));
        Host.Step(10);
        // With the player moved behind the trap to (8, 0), the trap must keep heading toward
        // smaller x over the next 5 frames.
        player.transform.position = new Vector3(8, 0, 0);
        float x = trap.transform.position.x;
        Host.Step(5);
        Assert.True(trap.transform.position.x < x);
        player.transform.position = new Vector3(0, 6, 0);
        // A ghost is spawned on the trap's line at its current x, and two frames later the trap
        // must be back at (4, 0).
        Spawn(Scenes.Box(Scenes.Asset("Ghost", "ghost")), trap.transform.position.x, 0);
        Host.Step(2);
        Assert.Equal(new Vector3(4, 0, 0), trap.transform.position);
    }

    [Fact]
    public void GhostsHoldButtonsAndVanishAfterTenSecondsOrOnZ()
    {
        IsPressed button = null;
        player = Scene(() => button = Scenes.Box(Scenes.Make("Button", 0, 1, "button", typeof(IsPressed)), 1, 1, true).GetComponent<IsPressed>(), custom: true);
        // Pressing X leaves a ghost, which here lands at (0, 1) on the button and holds it down.
        Press(KeyCode.X);
        Host.Step();
        var ghost = GameObject.FindWithTag("ghost");
        Assert.Equal(new Vector3(0, 1, 0), ghost.transform.position);
        Assert.True(button.pressed());
        // The ghost still stands after 499 frames and is gone after 501, since ten seconds is 500
        // frames. Its removal releases the button.
        Host.Step(498);
        Assert.True(ghost && button.pressed());
        Host.Step(2);
        Assert.True(ghost == null);
        Assert.False(button.pressed());
        // A fresh ghost made with X is removed by pressing Z.
        Press(KeyCode.X);
        Host.Step();
        Press(KeyCode.Z);
        Assert.Empty(GameObject.FindGameObjectsWithTag("ghost"));
    }

    [Fact]
    public void Ghosts_ANinthRemovesTheOldest()
    {
        player = Scene(custom: true);
        // The first ghost is made after moving right, and eight more are made after moving up,
        // nine in all.
        Press(KeyCode.RightArrow);
        Press(KeyCode.X);
        var oldest = GameObject.FindWithTag("ghost");
        Press(KeyCode.UpArrow);
        for (int i = 0; i < 8; i++) Press(KeyCode.X);
        // The ninth ghost removes the oldest, which reads as null after one more frame, and eight
        // remain.
        Host.Step();
        Assert.True(oldest == null);
        Assert.Equal(8, GameObject.FindGameObjectsWithTag("ghost").Length);
    }

    [Fact]
    public void TheCustomGoriyasBoomerangsStopAtAGhostAndReturnToTheThrower()
    {
        Random.InitState(6);
        player = Scene(() =>
        {
            var hyper = Scenes.HyperBoomerang();
            // Both throwers share the hyper boomerang. One at (-5, 0) throws right toward a ghost
            // at (-2, 0), and one at (5, -2) throws up.
            foreach (var (x, y, way) in new[] { (-5f, 0f, "right"), (5f, -2f, "up") })
            {
                var thrower = Scenes.Block("Thrower", x, y, 1, 1, "Enemy", 0).AddComponent<CustomGoriya>();
                Host.Set(thrower, "boomerangPrefab", hyper);
                Host.Set(thrower, "current_orientation", way);
            }
            Spawn(Scenes.Box(Scenes.Asset("Ghost", "ghost")), -2, 0);
        });
        player.transform.position = new Vector3(0, 8, 0);
        float right = -10, top = -10;
        for (int i = 0; i < 300; i++)
        {
            Host.Step();
            // Boomerangs at exactly x 5 count as the upward thrower's and record the highest y.
            // All others record the farthest x reached.
            foreach (var b in GameObject.FindGameObjectsWithTag("hBoomerang"))
                if (b.transform.position.x == 5) top = Math.Max(top, b.transform.position.y);
                else right = Math.Max(right, b.transform.position.x);
        }
        // The rightward ones stop within half a unit of x -3, short of the ghost at -2. The upward
        // ones peak near y 5, about 7 above their thrower, and 1 to 12 boomerangs are left at the
        // end.
        Assert.InRange(right, -3.5f, -2.5f);
        Assert.InRange(top, 4.5f, 5.5f);
        Assert.InRange(GameObject.FindGameObjectsWithTag("hBoomerang").Length, 1, 12);
    }

    [Fact]
    public void FogCountsDownAndHurtsUntilTheFogButtonIsHeld()
    {
        UnityEngine.UI.Text text = null;
        // Rebuilds the scene with a 4 by 2 fog at (3, 0) and a linked fog button of the given x
        // and width. Each call reassigns player and text.
        void Fog(float buttonX, float buttonWidth) => player = Scene(() =>
        {
            var fog = Scenes.Box(Scenes.Make("Fog", 3, 0, "Untagged", typeof(FogControl)), 4, 2, true).GetComponent<FogControl>();
            Scenes.Box(Scenes.Make("FogButton", buttonX, 0, "Untagged", typeof(FogButton)), buttonWidth, 1, true).GetComponent<FogButton>().fog = fog;
            text = Scenes.Text("FogText").GetComponent<UnityEngine.UI.Text>();
        });
        // This button, 1 wide at x 4.5, lies inside the fog's right end.
        Fog(4.5f, 1);
        // Walking right into the fog starts the countdown at 5, and 100 frames, 2 s, later it
        // reads 3.
        Press(KeyCode.RightArrow, 10);
        Assert.Equal("FOG TIMER: 5", text.text);
        Host.Step(100);
        Assert.Equal("FOG TIMER: 3", text.text);
        // 155 more frames run the countdown out, and the test then expects health 5.
        Host.Step(155);
        Assert.Equal(5, Health.health);
        // 35 more frames of walking right reach the button, which clears the text, and 300 frames
        // there leave health at 5.
        Press(KeyCode.RightArrow, 35);
        Assert.Equal("", text.text);
        Host.Step(300);
        Assert.Equal(5, Health.health);
        // Stepping back left off the button restarts the countdown at 5.
        Press(KeyCode.LeftArrow, 10);
        Assert.Equal("FOG TIMER: 5", text.text);

        // Entering the fog from a button at its edge, then stepping off, runs one countdown, not two.
        Fog(0.5f, 2);
        // This button spans x -0.5 to 1.5, across the fog's left edge at 1. The 280 frames after
        // stepping off outlast one 5 s countdown, and health must still be 5.
        Press(KeyCode.RightArrow, 8);
        Host.Step(100);
        Press(KeyCode.RightArrow, 15);
        Host.Step(280);
        Assert.Equal(5, Health.health);
    }

    [Fact]
    public void TheFunBallSpeedsUpWithTheAxesAndCallsItsCallbacksOnContact()
    {
        GameObject ball = null;
        World.Load(() =>
        {
            // The ball starts two units left of a wall at (2, 0).
            ball = Scenes.Box(Scenes.Make("Ball", 0, 0, "Untagged", typeof(Rigidbody), typeof(ZALVATOFunBallController)));
            Scenes.Block("Wall", 2, 0);
        });
        var hits = new List<string>();
        var fun = ball.GetComponent<ZALVATOFunBallController>();
        // Two callbacks are added in order, and both must run on one contact in that order.
        fun.collision_callbacks.Add(c => hits.Add(c.gameObject.name));
        fun.collision_callbacks.Add(c => hits.Add("second"));
        // Holding right for 50 frames, one second, brings velocity.x to about 1 with no contact
        // yet. The next 40 frames reach the wall, and the first callback gets the wall's name from
        // the Collision.
        Host.Hold(KeyCode.RightArrow);
        Host.Step(50);
        Assert.Equal(1, ball.GetComponent<Rigidbody>().velocity.x, 2);
        Assert.Empty(hits);
        Host.Step(40);
        Assert.Equal(new[] { "Wall", "second" }, hits);
        // The script itself sets FreezePositionZ on its Rigidbody.
        Assert.Equal(RigidbodyConstraints.FreezePositionZ, ball.GetComponent<Rigidbody>().constraints);
    }

    [Fact]
    public void ScreenShakeShakesForItsDurationThenPutsTheObjectBack()
    {
        GameObject camera = null;
        World.Load(() =>
        {
            // The shaken object is parented to a rig at (0, 5.5).
            var rig = Scenes.Make("Rig", 0, 5.5f, "Untagged");
            camera = Scenes.Make("Shaken", 0, 0, "Untagged", typeof(ScreenShakeEffect));
            camera.transform.parent = rig.transform;
        });
        // One frame passes before the static Shake is called.
        Host.Step();
        ScreenShakeEffect.Shake(0.5f, 0.3f);
        Host.Step(5);
        // Five frames in, the object's local offset is 0.3 long, matching the 0.3 passed to Shake.
        Assert.Equal(0.3f, camera.transform.localPosition.magnitude, 3);
        // The 26 frames after Shake, 0.52 s, run just past the 0.5 passed to it, and the object
        // must be back at the rig's (0, 5.5).
        Host.Step(21);
        Assert.Equal(new Vector3(0, 5.5f, 0), camera.transform.position);
    }
}
