/*
 * Tests the player in scenes built in code. Each test calls Load, which keeps the player that
 * World.Scene returns, then drives it with World.Press and Host.Step. The asserts read the
 * player's components, GameControl.instance flags and objects found by name or tag. Spawned
 * objects are counted through World.Count, which only sees objects tagged Untagged or Sword.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static World;

public class PlayerTests
{
    GameObject player;
    /// <summary>
    /// These look the component up on every access, so they read whatever player the last Load
    /// stored; after a scene reload that object is destroyed, which is why the death test finds the
    /// new player by name instead.
    /// </summary>
    Inventory Inv => player.GetComponent<Inventory>();
    HasHealth Health => player.GetComponent<HasHealth>();
    PlayerStatus Status => player.GetComponent<PlayerStatus>();

    /// <summary>
    /// build runs after the shared scene part, and a null name becomes a fresh numbered Test scene,
    /// so each test gets its own scene unless it names one.
    /// </summary>
    void Load(System.Action build = null, string name = null) => player = World.Scene(build, name);

    [Fact]
    public void HeldArrowWalksAndReleaseStopsTheWalkAnimation()
    {
        Load();
        World.Press(KeyCode.RightArrow, 20);
        Host.Step();
        // Twenty held steps must carry the player between 1.5 and 2.5 units right; x is read one
        // step after release and must not change to three decimals over five more steps.
        float x = player.transform.position.x;
        Assert.InRange(x, 1.5f, 2.5f);
        Host.Step(5);
        Assert.Equal(x, player.transform.position.x, 3);
        Assert.Equal(0, player.GetComponent<Animator>().speed);
    }

    [Fact]
    public void LeavingATransitionScrollsTheCameraAndResetsTheRoom()
    {
        // A one-unit trigger box tagged Transition at x 1.5, directly in the player's path.
        Load(() => Scenes.Box(Scenes.Make("Transition", 1.5f, 0, "Transition"), 1, 1, true));
        bool reset = false;
        GameControl.instance.resetter += () => reset = true;
        World.Press(KeyCode.RightArrow, 30);
        var movement = player.GetComponent<ArrowKeyMovement>();
        // Right after the 30 held steps, control is already taken away and the player stands at
        // 3.4, so movement stops there rather than where the key was released.
        Assert.False(movement.controlEnabled);
        Assert.Equal(3.4f, player.transform.position.x, 3);
        Host.Step(60);
        // After 60 more steps the camera is only partway, between 1 and 15, and the resetter has
        // not fired; reset and control both wait until the camera settles at x 16.
        Assert.InRange(Camera.main.transform.position.x, 1, 15);
        Assert.False(reset);
        Host.Step(70);
        Assert.Equal(new Vector3(16, 5.5f, -10), Camera.main.transform.position);
        Assert.True(movement.controlEnabled && reset);
    }

    [Fact]
    public void AnEnemyHitHurtsKnocksBackAndGivesASecondOfInvincibility()
    {
        // A still Stalfos at 1.5 with the default 6 health, walked into head on.
        Load(() => Foe(1.5f, 0));
        World.Press(KeyCode.RightArrow, 10);
        Assert.Equal(5, Health.health);
        Assert.True(Status.isInvincible);
        // One hit takes the player from 6 to 5 and throws it back past x -1, opposite the
        // direction it was walking.
        Assert.True(player.transform.position.x < -1);
        Host.Step(45);
        // Still invincible 45 steps later but not after 20 more, which brackets the invincibility
        // at about a second; the sprite colour must end white.
        Assert.True(Status.isInvincible);
        Host.Step(20);
        Assert.False(Status.isInvincible);
        Assert.Equal(Color.white, player.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void Hits_InvincibilityGodModeBladeTrapsAndBoomerangs()
    {
        GameObject trap = null, hyper = null;
        Load(() =>
        {
            // The foe's collider is made a trigger and the player starts overlapping it at the
            // origin, so the first hit needs no movement.
            Foe(0.5f, 0).GetComponent<BoxCollider>().isTrigger = true;
            trap = Scenes.Box(Scenes.Make("Trap", 0, 3, "BladeTrap", typeof(EnemyStats)), 1, 1, true);
            hyper = Scenes.Box(Scenes.Make("Hyper", 0, 6, "hBoomerang", typeof(EnemyStats)), 1, 1, true);
        });
        Host.Step();
        Assert.Equal(5, Health.health);
        // Two more steps still on the foe leave health at 5 because the first hit's invincibility
        // is running.
        Host.Step(2);
        Assert.Equal(5, Health.health);
        GameControl.instance.godMode = true;
        player.transform.position = Vector3.zero;
        Host.Step(60);
        // God mode keeps health at 5 through 60 steps standing on the foe.
        Assert.Equal(5, Health.health);
        player.transform.position = new Vector3(0, 3, 0);
        Host.Step();
        // God mode is still on here, yet standing on the BladeTrap takes health from 5 to 4.
        Assert.Equal(4, Health.health);
        GameControl.instance.godMode = false;
        Host.Step(60);
        player.transform.position = new Vector3(0, 6, 0);
        Host.Step();
        Assert.Equal(3, Health.health);
        // The hBoomerang hit takes one more point and moves the player to exactly (-5.5, 4, 0);
        // the 60 steps before it let the previous invincibility lapse.
        Assert.Equal(new Vector3(-5.5f, 4, 0), player.transform.position);
    }

    [Fact]
    public void DeathReloadsTheSceneAndAKilledEnemyDropsItsItem()
    {
        GameObject foe = null;
        // The foe has 1 health so a single sword hit kills it, and the scene is named so the
        // reload can be checked by name.
        Load(() => foe = Foe(3, 0, 1), "Zelda");
        // One step of right arrow turns the player toward the foe before X is held.
        World.Press(KeyCode.RightArrow);
        World.Press(KeyCode.X, 20);
        Assert.True(foe == null);
        Assert.NotNull(GameObject.FindWithTag("rupee"));
        // The old player is kept because Unity's == reports a destroyed object as null; that is
        // how the test sees the reload replace it.
        var old = player;
        // One health left, so walking into the new foe is lethal.
        old.GetComponent<HasHealth>().health = 1;
        Host.Step(30);
        Foe(1, 0);
        World.Press(KeyCode.RightArrow, 10);
        Assert.True(old == null);
        Assert.Equal("Zelda", SceneManager.GetActiveScene().name);
        // The reloaded scene is the same named one, and its fresh player starts back at 6 health.
        Assert.Equal(6, GameObject.Find("Player").GetComponent<HasHealth>().health);
    }

    [Fact]
    public void Death_OnlyHPDisplayerReloadsOtherScenes()
    {
        // A bare object with only a SpriteRenderer and HasHealth, so its death goes through
        // HasHealth alone.
        Load(() => Scenes.Make("Foe", 1, 0, "Untagged", typeof(SpriteRenderer), typeof(HasHealth)).GetComponent<HasHealth>().lostHPSound = Scenes.Sound("hit"));
        var foe = GameObject.Find("Foe");
        // The HP object is captured now so it can later be compared with a fresh lookup.
        var hud = GameObject.Find("HP");
        foe.GetComponent<HasHealth>().loseHealth(6);
        Host.Step();
        Assert.True(foe == null);
        Health.health = 0;
        Host.Step();
        // Only the player's death destroys the captured HP object; a new one exists because the
        // scene reloaded.
        Assert.True(hud == null);
        Assert.NotNull(GameObject.Find("HP"));
    }

    [Fact]
    public void AtFullHealthTheSwordFliesAndBurstsOnAnEnemy()
    {
        GameObject foe = null;
        Load(() => foe = Foe(3, 0));
        // At full health (6) the sword is launched; the right arrow step aims it along +x.
        World.Press(KeyCode.RightArrow);
        World.Press(KeyCode.X);
        Host.Step();
        var sword = GameObject.Find("Sword(Clone)");
        Assert.Equal(Color.red, sword.GetComponent<SpriteRenderer>().color);
        // The launched sword is tinted red and travels at 10 units per second along x.
        Assert.Equal(10, sword.GetComponent<Rigidbody>().velocity.x);
        Host.Step(15);
        Assert.True(sword == null);
        Assert.Equal(5, foe.GetComponent<HasHealth>().health);
        // The hit costs the foe 1 point and knocks it past 3.5, and the sword bursts into exactly
        // 4 SwordBalls.
        Assert.True(foe.transform.position.x > 3.5f);
        Assert.Equal(4, Count("SwordBall(Clone)"));
        Host.Step(15);
        Assert.Equal(0, Count("SwordBall(Clone)"));
        // Fifteen steps later the balls are gone and swordSpawned is cleared, which allows the
        // next swing.
        Assert.False(GameControl.instance.swordSpawned);
    }

    [Fact]
    public void Sword_ALaunchedSwordBurstsAtAWallAndMaySwingAgain()
    {
        Load(() => Scenes.Room(0));
        World.Press(KeyCode.UpArrow);
        World.Press(KeyCode.X);
        var sword = GameObject.Find("Sword(Clone)");
        // Steps until the sword is destroyed, capped at 100 so a sword that never bursts ends the
        // loop and fails the assert.
        for (int i = 0; i < 100 && sword; i++) Host.Step();
        Assert.True(sword == null);
        Assert.Equal(4, Count("SwordBall(Clone)"));
        Assert.False(GameControl.instance.swordSpawned);
        World.Press(KeyCode.X);
        // A second X right after the burst spawns a new sword, proving swordSpawned no longer
        // blocks it.
        Assert.NotNull(GameObject.Find("Sword(Clone)"));
    }

    [Fact]
    public void Sword_BelowFullHealthIsAShortStab()
    {
        Load();
        // At 5 of 6 health the sword is not launched.
        Health.health = 5;
        World.Press(KeyCode.X);
        var sword = GameObject.Find("Sword(Clone)");
        // The stab appears 0.7 above the player with zero velocity.
        Assert.Equal(new Vector3(0, 0.7f, 0), sword.transform.position);
        Assert.Equal(Vector3.zero, sword.GetComponent<Rigidbody>().velocity);
        Host.Step(14);
        // The stab lives at least 14 steps and is gone by step 16, with the flag cleared at the
        // same time.
        Assert.True(sword && GameControl.instance.swordSpawned);
        Host.Step(2);
        Assert.True(sword == null);
        Assert.False(GameControl.instance.swordSpawned);
    }

    [Fact]
    public void SpaceCyclesTheOffHandAndShowsItsSprite()
    {
        Load();
        Inv.bomb_count = 1;
        GameControl.instance.hasBoomerang = GameControl.instance.hasBow = true;
        var shown = GameControl.instance.offHandUI.GetComponent<Image>();
        // Each Space press moves to the next owned item, and the fourth press wraps from bow back
        // to bomb.
        foreach (var expected in new[] { "bomb", "boomerang", "bow", "bomb" })
        {
            World.Press(KeyCode.Space);
            Assert.Equal(expected, shown.sprite.name);
        }
    }

    [Fact]
    public void OffHand_SkipsWhatThePlayerLacks()
    {
        Load();
        GameControl.instance.hasBow = true;
        var shown = GameControl.instance.offHandUI.GetComponent<Image>();
        // With only the bow owned, the second press still shows bow.
        World.Press(KeyCode.Space);
        World.Press(KeyCode.Space);
        Assert.Equal("bow", shown.sprite.name);
    }

    [Fact]
    public void ABombExplodesIntoCloudsAndHurtsNearbyEnemies()
    {
        GameObject near = null, far = null;
        // near sits one unit past where the bomb lands; far is three units beyond it.
        Load(() => { near = Foe(2, 0); far = Foe(4, 0); });
        Inv.bomb_count = 2;
        World.Press(KeyCode.RightArrow);
        World.Press(KeyCode.Space);
        World.Press(KeyCode.Z);
        var bomb = GameObject.Find("Bomb(Clone)");
        // The bomb lands one unit ahead of the player in the facing direction.
        Assert.Equal(player.transform.position.x + 1, bomb.transform.position.x, 3);
        Assert.Equal(1, Inv.bomb_count);
        World.Press(KeyCode.Z);
        // A second Z while the first bomb is live places nothing, so the count stays at 1.
        Assert.Equal(1, Inv.bomb_count);
        Host.Step(75);
        Assert.Equal(7, Count("Cloud(Clone)"));
        Assert.True(bomb == null);
        // After 75 steps the bomb has become 7 clouds; near drops from 6 to 2, and far, out of
        // range, keeps 6.
        Assert.Equal(2, near.GetComponent<HasHealth>().health);
        Assert.Equal(6, far.GetComponent<HasHealth>().health);
        Host.Step(51);
        Assert.Equal(0, Count("Cloud(Clone)"));
        World.Press(KeyCode.Z);
        // With clouds gone a bomb can be placed again, and at 0 bombs Z does nothing, so the count
        // never goes negative.
        Assert.Equal(0, Inv.bomb_count);
        World.Press(KeyCode.Z);
        Assert.Equal(0, Inv.bomb_count);
    }

    [Fact]
    public void TheBoomerangStunsAnEnemyAndComesBack()
    {
        GameObject foe = null;
        Load(() => foe = Foe(4, 0));
        GameControl.instance.hasBoomerang = true;
        World.Press(KeyCode.RightArrow);
        World.Press(KeyCode.Space);
        World.Press(KeyCode.Z);
        Assert.True(GameControl.instance.boomerangSpawned);
        Host.Step(20);
        // Twenty steps in, the boomerang has reached the foe at x 4 and stunned it.
        Assert.True(foe.GetComponent<moveIntent>().isStunned());
        Host.Step(40);
        Assert.False(GameControl.instance.boomerangSpawned);
        Assert.Null(GameObject.Find("Boomerang(Clone)"));
        // By step 60 the boomerang is back and its flag is cleared; by step 80 the stun has worn
        // off and a new throw works.
        Host.Step(20);
        Assert.False(foe.GetComponent<moveIntent>().isStunned());
        World.Press(KeyCode.Z);
        Assert.NotNull(GameObject.Find("Boomerang(Clone)"));
    }

    [Fact]
    public void Boomerang_KillsGelAndFliesSevenUnitsWhenItHitsNothing()
    {
        GameObject gel = null;
        // A Gel tagged Enemy three units above the player, in the direction the boomerang flies
        // without a turn.
        Load(() => gel = Scenes.Box(Scenes.Make("Gel", 0, 3, "Enemy", typeof(GelMovement)), 1, 1, true));
        GameControl.instance.hasBoomerang = true;
        World.Press(KeyCode.Space);
        World.Press(KeyCode.Z);
        Host.Step(10);
        Assert.True(gel == null);
        World.Press(KeyCode.LeftArrow);
        // One left step turns the player; the 60 steps let the first boomerang finish before the
        // second throw.
        Host.Step(60);
        World.Press(KeyCode.Z);
        float farthest = 0;
        for (int i = 0; i < 60; i++)
        {
            Host.Step();
            var b = GameObject.Find("Boomerang(Clone)");
            // -x is how far left the boomerang gets; keeping the maximum over 60 steps gives its
            // turning point, expected near 7.
            if (b) farthest = System.Math.Max(farthest, -b.transform.position.x);
        }
        Assert.InRange(farthest, 6.8f, 7.3f);
    }

    [Fact]
    public void TheBowSpendsARupeeAndNeedsOne()
    {
        Load();
        GameControl.instance.hasBow = true;
        Inv.rupee_count = 1;
        World.Press(KeyCode.Space);
        // Space selects the bow, the only off-hand owned, and Z fires it for one rupee.
        World.Press(KeyCode.Z);
        Assert.Equal(0, Inv.rupee_count);
        var arrow = GameObject.Find("Arrow(Clone)");
        // The arrow flies up at 10 units per second.
        Assert.Equal(10, arrow.GetComponent<Rigidbody>().velocity.y);
        World.Press(KeyCode.Z);
        // With no rupee left, a second Z fires nothing, so only the first arrow exists and the
        // count stays 0.
        Assert.Equal(1, Count("Arrow(Clone)"));
        Assert.Equal(0, Inv.rupee_count);
    }

    [Fact]
    public void PickupsFillTheInventoryAndVanish()
    {
        Load(() =>
        {
            float x = 1;
            // Pickups are placed at x 1 through 5, one per unit, along the walk to the right.
            foreach (var tag in new[] { "rupee", "5rupee", "key", "4bomb", "restore_heart" }) Scenes.Pickup(tag, x++, 0);
        });
        Health.health = 4;
        World.Press(KeyCode.RightArrow, 60);
        // rupee plus 5rupee gives 6, the heart lifts health from 4 to 5, and 4bomb gives 4 bombs.
        Assert.Equal((6, 1, 4, 5f), (Inv.rupee_count, Inv.key_count, Inv.bomb_count, Health.health));
        Assert.Null(GameObject.FindWithTag("rupee"));
        Assert.Null(GameObject.FindWithTag("restore_heart"));
        Scenes.Pickup("restore_heart", player.transform.position.x, 0);
        // At full health a restore heart is still picked up in contact, but health stays capped at
        // 6.
        Health.health = 6;
        Host.Step(2);
        Assert.Equal(6, Health.health);
    }

    [Fact]
    public void TheHudShowsCountsHealthAndHearts()
    {
        Load();
        (Inv.rupee_count, Inv.key_count, Inv.bomb_count, Health.health) = (12, 2, 3, 3);
        Host.Step();
        string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
        // Counts are shown as X followed by the number, and health as current over 6.
        Assert.Equal(("X12", "X2", "X3", "HP: 3/6"), (Text("Rupees"), Text("Keys"), Text("Bombs"), Text("HP")));
        var hearts = Enumerable.Range(0, 4).Select(i => GameObject.Find("Heart" + i).GetComponent<Image>()).ToArray();
        // Each heart holds two points: 3 health gives full, half, then empty. The fourth heart is
        // disabled, so 6 health shows as three hearts.
        Assert.Equal(new[] { "heart_full", "heart_half", "heart_empty", "heart_empty" }, hearts.Select(h => h.sprite.name));
        Assert.Equal(new[] { true, true, true, false }, hearts.Select(h => h.enabled));
    }

    [Fact]
    public void SpaceSlidesTheSidePanelOutAndBack()
    {
        Load();
        var panel = (RectTransform)GameObject.Find("SidePanel").transform;
        World.Press(KeyCode.Space);
        // One step of Space moves the panel 27.2, a tenth of its 272-unit slide.
        Assert.Equal(-27.2f, panel.anchoredPosition.x, 2);
        Host.Step(100);
        Assert.Equal(-272, panel.anchoredPosition.x, 1);
        // Holding Space for another 100 steps brings it back to 0.
        World.Press(KeyCode.Space, 100);
        Assert.Equal(0, panel.anchoredPosition.x, 1);
    }

    [Fact]
    public void CheatKeysToggleGodModeAndLoadTheCustomLevel()
    {
        Load();
        // The Custom scene must be registered before Alpha4 asks for it.
        Host.AddScene("Custom", () => Scenes.Common(custom: true));
        World.Press(KeyCode.Alpha1);
        // Alpha1 turns on god mode and invincibility together and fills rupees, bombs and keys to
        // 99.
        Assert.True(GameControl.instance.godMode && Status.isInvincible);
        Assert.Equal((99, 99, 99), (Inv.rupee_count, Inv.bomb_count, Inv.key_count));
        Host.Step(100);
        // While god mode is on, invincibility does not time out as it does after a hit.
        Assert.True(Status.isInvincible);
        World.Press(KeyCode.Alpha1);
        Assert.False(GameControl.instance.godMode || Status.isInvincible);
        World.Press(KeyCode.Alpha4);
        Assert.Equal("Custom", SceneManager.GetActiveScene().name);
        // The Custom scene is built with custom set, and its player carries createGhost.
        Assert.NotNull(GameObject.Find("Player").GetComponent<createGhost>());
    }

    [Fact]
    public void BowAndBoomerangPickupsGrantThemOnTouch()
    {
        GameObject bow = null, boomerang = null;
        Load(() =>
        {
            // A solid block at x 1.5 carries collectBow, and a second one at (1, 1.5) carries
            // collectBoomerang.
            bow = Scenes.Block("Bow", 1.5f, 0, 1, 1, "Untagged", 0);
            bow.AddComponent<collectBow>().bowGet = Scenes.Sound("bow_get");
            boomerang = Scenes.Block("BoomerangPickup", 1, 1.5f, 1, 1, "Untagged", 0);
            boomerang.AddComponent<collectBoomerang>();
        });
        Host.Step();
        // One step is enough for the boomerang pickup to leave a zero z rotation.
        Assert.NotEqual(0, boomerang.transform.rotation.eulerAngles.z);
        World.Press(KeyCode.RightArrow, 10);
        World.Press(KeyCode.UpArrow, 10);
        Assert.True(GameControl.instance.hasBow && GameControl.instance.hasBoomerang);
        // Walking right then up touches both pickups, which grant their items and are destroyed.
        Assert.True(bow == null && boomerang == null);
    }
}
