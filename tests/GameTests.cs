/*
 * End-to-end tests that build the game with the Scenes builders, then drive it through Host
 * frames, key presses and the player's position. They read results back through components found
 * with FindObjectOfType. The engine state is static, so the tests run one at a time, and each one
 * starts from Scenes.Boot, whose Host.Reset removes the previous test's objects. One frame is 0.02
 * s, so Frames(50) is one second of game time at a time scale of 1.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)] // the engine state is static

// Each test builds the game with the example's builders and drives it with keys, frames and the player's place.
public class GameTests
{
    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    /// <summary>
    /// The player is found through its Health component. Body is derived from it on each call, so
    /// it still points at the current player after a scene reload.
    /// </summary>
    static Health Hp => Find<Health>();
    static Rigidbody2D Body => Hp.GetComponent<Rigidbody2D>();
    static GameManager Manager => Find<GameManager>();
    static int Scene => SceneManager.GetActiveScene().buildIndex;
    /// <summary>
    /// Sounds are matched by name; First throws if the name is not in the manager's array.
    /// </summary>
    static bool Playing(string sound) => Find<AudioManager>().sounds.First(s => s.name == sound).source.isPlaying;
    static void Frames(int count) => Host.Frames(count);

    static void EnterLevel() //from the main menu's Play, past the transition
    {
        Scenes.Boot();
        Find<MainMenu>().PlayGame();
        // The 52 frames are 1.04 s. The first test shows that scene 0 is still active after 10
        // frames and that level one is active by 52.
        Frames(52);
    }

    static void Place(float x, float y = 0)
    {
        // Moving the transform and then running a frame lets FixedUpdate, the physics step and the
        // trigger callbacks all see the new place.
        Hp.transform.position = new Vector3(x, y);
        Frames(1);
    }

    static void Tap(KeyCode key)
    {
        Host.Press(key);
        Frames(1);
        // Frame clears the down and up sets at its end, so the release is reported as a key-up
        // only in the next frame that runs.
        Host.Release(key);
    }

    [Fact]
    public void MainMenuPlayLoadsLevelOneWithNewGameHeartsAndQuitAsksToQuit()
    {
        Scenes.Boot();
        Find<MainMenu>().PlayGame();
        Frames(10);
        Assert.Equal(0, Scene);
        Assert.Equal(true, Find<LevelLoader>().transition.values["Start"]);
        Frames(42);
        Assert.Equal(1, Scene);
        Assert.Equal(3, Hp.numOfHearts);
        // Three hearts at two health each gives the 6.
        Assert.Equal(6, Hp.health);
        Find<PauseMenu>().QuitGame();
        Assert.True(Application.quitRequested);
        // PauseMenu.QuitGame only set the quit flag; Boot clears that flag and rebuilds the menu,
        // so the main menu's quit can be checked on its own.
        Scenes.Boot();
        Find<MainMenu>().QuitGame();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void OptionsSetVolumeInDecibels()
    {
        Scenes.Boot();
        Find<OptionsMenu>().SetVolume(0.5f);
        Find<OptionsMenu>().mixer.GetFloat("Vol", out float volume);
        // 20 * log10(0.5) is about -6.021 dB, and the comparison uses 3 decimal places.
        Assert.Equal(20 * Math.Log10(0.5), volume, 3);
    }

    [Fact]
    public void RunFacesTheWayItMovesWithTheRunSound()
    {
        EnterLevel();
        Host.Press(KeyCode.D);
        Frames(2);
        Assert.True(Body.velocity.x > 0);
        Assert.Equal(1, Hp.transform.localScale.x);
        Host.Release(KeyCode.D);
        Host.Press(KeyCode.A);
        Frames(2);
        Assert.True(Body.velocity.x < 0);
        Assert.Equal(-1, Hp.transform.localScale.x);
        Animator animator = Hp.GetComponent<Animator>();
        // The run sound follows the animator's state rather than the keys.
        animator.Play("PlayerRun");
        Frames(1);
        Assert.True(Playing("PlayerRun"));
        animator.Play("PlayerIdle");
        Frames(1);
        Assert.False(Playing("PlayerRun"));
    }

    [Fact]
    public void JumpFromTheGroundLandsAndNotWhileCrouching()
    {
        EnterLevel();
        PlayerMovement movement = Find<PlayerMovement>();
        Host.Press(KeyCode.Space);
        Frames(2);
        Assert.True(Body.velocity.y > 0);
        Assert.True(Playing("PlayerJump"));
        Assert.True(movement.dust.isPlaying);
        Host.Release(KeyCode.Space);
        // Lifting the player leaves the ground check empty, and putting it back at y 0 counts as a
        // landing, which clears jump.
        Place(0, 3); //the jump lifted the player
        Assert.True(movement.jump);
        Place(0, 0);
        Assert.False(movement.jump);
        Assert.Equal(false, Hp.GetComponent<Animator>().values["isJumping"]);
        // With down held the player is crouching, and a jump tap then does not set jump.
        Host.Press(KeyCode.S);
        Frames(1);
        Tap(KeyCode.Space);
        Assert.False(movement.jump);
    }

    [Fact]
    public void LadderClimbsWithoutGravity()
    {
        EnterLevel();
        Place(Scenes.Ladder);
        Host.Press(KeyCode.W);
        Frames(1);
        // On the ladder, up gives a vertical speed of 20 with gravity off; five units away, the
        // gravity scale is back to 5.
        Assert.Equal(20, Body.velocity.y);
        Assert.Equal(0, Body.gravityScale);
        Host.Release(KeyCode.W);
        Place(Scenes.Ladder + 5);
        Assert.Equal(5, Body.gravityScale);
    }

    [Fact]
    public void HoldingDownDropsThroughTheOneWayPlatformAndJumpResetsIt()
    {
        EnterLevel();
        PlatformEffector2D effector = Find<OneWayPlatform>().GetComponent<PlatformEffector2D>();
        Tap(KeyCode.S); //letting go of down sets the timer
        Frames(1);
        Tap(KeyCode.Space);
        Host.Press(KeyCode.S);
        // After 10 frames (0.2 s) the effector is not yet turned, and after 20 frames (0.4 s) it
        // is at 180, so dropping through needs a hold between these two times.
        Frames(10);
        Assert.Equal(0, effector.rotationalOffset);
        Frames(10);
        Assert.Equal(180, effector.rotationalOffset);
        Host.Release(KeyCode.S);
        Tap(KeyCode.Space);
        Assert.Equal(0, effector.rotationalOffset);
    }

    [Fact]
    public void AttackDamagesAnEnemyInRangeWithShakeAndFreeze()
    {
        EnterLevel();
        Enemy enemy = Find<Enemy>();
        Transform cam = Find<CameraShaker>().transform;
        // At four units the attack misses and the enemy keeps 100 health.
        Place(Scenes.Enemy - 4);
        Tap(KeyCode.Mouse0);
        Frames(15);
        Assert.Equal(100, enemy.health);
        Place(Scenes.Enemy - 1.5f);
        Frames(30);
        Tap(KeyCode.Mouse0);
        // Waits up to 20 frames for the hit to land. Each hit takes 40 (100 to 60), freezes time
        // and shakes the camera until both end within 20 frames.
        for (int i = 0; i < 20 && enemy.health == 100; i++) Frames(1);
        Assert.Equal(60, enemy.health);
        Assert.Equal(0, Time.timeScale);
        Frames(1);
        Assert.NotEqual(Vector3.zero, cam.position);
        Frames(20);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(Vector3.zero, cam.position);
        // Two more hits, 30 frames apart, take the enemy from 60 to 20 and then below zero.
        // Unity's overloaded == then reports the destroyed enemy as null.
        for (int i = 0; i < 2; i++)
        {
            Tap(KeyCode.Mouse0);
            Frames(30);
        }
        Assert.True(enemy == null);
    }

    [Fact]
    public void TouchingTheEnemyHurtsOncePerCooldownAndWarnsAtLowHealth()
    {
        EnterLevel();
        Place(Scenes.Enemy);
        // A touch costs one health, half a heart: 6 becomes 5.
        Assert.Equal(5, Hp.health);
        Assert.True(Playing("PlayerSwordHit"));
        float rise = Body.velocity.y;
        Frames(1);
        Assert.True(Body.velocity.y > rise); //the knockback goes on after the hurt frame
        Place(Scenes.Enemy - 5);
        Place(Scenes.Enemy);
        // Stepping back in at once does no damage, because of the hurt cooldown.
        Assert.Equal(5, Hp.health);
        // With 30 frames (0.6 s) between touches, each one hurts, so four more take 5 down to 1,
        // where the low-health sound plays.
        for (int i = 0; i < 4; i++)
        {
            Place(Scenes.Enemy - 5);
            Frames(30);
            Place(Scenes.Enemy);
        }
        Assert.Equal(1, Hp.health);
        Assert.True(Playing("Low Health"));
    }

    [Fact]
    public void HazardsHurtAndTheKillBoxKills()
    {
        EnterLevel();
        Place(Scenes.Hazard);
        Frames(10);
        // Ten frames in the spikes still cost only one health.
        Assert.Equal(5, Hp.health);
        Place(0);
        Frames(30);
        Place(Scenes.KillBox);
        Assert.Equal(0, Hp.health);
        Assert.True(Find<PlayerCombat>().isDead);
    }

    [Fact]
    public void DeathCountsAndRestartsTheLevelAsEntered()
    {
        EnterLevel();
        Place(Scenes.Pickups); //a gem
        Place(Scenes.KillBox);
        Frames(1);
        // The deaths text shows 1 a frame after death, because GameManager.Update copies the count
        // into it.
        Assert.Equal("1", Manager.deathsText.text);
        // 110 frames is 2.2 s, which covers the 1 s restart delay plus the loader's transition.
        // The score falls back to scoreOnLoad (0) and health refills, but the death count stays
        // because the GameManager is kept across loads.
        Frames(110);
        Assert.Equal(1, Scene);
        Assert.Equal(0, Manager.score);
        Assert.Equal(6, Hp.health);
        Assert.False(Find<PlayerCombat>().isDead);
        Assert.Equal("1", Manager.deathsText.text);
    }

    [Fact]
    public void PickupsAddScoreHeartsHealthAndKeysThenVanish()
    {
        EnterLevel();
        Place(Scenes.Hazard);
        // Stays in the spikes until health is at most 3, so both health pickups have room to heal.
        for (int i = 0; i < 100 && Hp.health > 3; i++) Frames(1);
        Place(Scenes.Pickups);
        Assert.Equal("1", Manager.scoreText.text);
        Place(Scenes.Pickups + 20); //small health
        Assert.Equal(4, Hp.health);
        Place(Scenes.Pickups + 30); //big health
        // The small pickup gives 1 (3 to 4) and the big one gives 2 (4 to 6).
        Assert.Equal(6, Hp.health);
        Place(Scenes.Pickups + 10); //heart container
        Assert.Equal(4, Hp.numOfHearts);
        // The heart container raises the hearts to 4 and the health to 8.
        Assert.Equal(8, Hp.health);
        Place(Scenes.Pickups + 40);
        Assert.Equal(1, Manager.numOfKeys);
        // After 15 frames, every pickup object is gone from the scene.
        Frames(15);
        Assert.All(Enum.GetNames<PickupItem.PickupObject>(), name => Assert.Null(GameObject.Find(name)));
    }

    [Fact]
    public void TheAttackPointFlipsTheLeverOnce()
    {
        EnterLevel();
        Lever lever = Find<Lever>();
        // At 1.5 units left of the lever, the attack point one unit ahead overlaps the lever's
        // collider.
        Place(Scenes.Lever - 1.5f);
        Assert.Same(lever.leverOn, lever.GetComponent<SpriteRenderer>().sprite);
        Assert.True(lever.effector == null);
        Assert.True(Playing("LeverActivated"));
        Place(0);
        Frames(30);
        Place(Scenes.Lever - 1.5f);
        // A second visit does not play the lever sound again, so the lever flips only once.
        Assert.False(Playing("LeverActivated"));
    }

    [Fact]
    public void LevelExitCarriesScoreAndHeartsIntoLevelTwo()
    {
        EnterLevel();
        Place(Scenes.Pickups);
        Place(Scenes.Pickups + 10);
        Place(Scenes.Exit);
        Frames(52);
        // The gem and the heart container taken in level one carry over, so level two starts with
        // score 1 and 4 hearts (8 health).
        Assert.Equal(2, Scene);
        Assert.Equal(1, Manager.score);
        Assert.Equal(8, Hp.health);
    }

    [Fact]
    public void EscapePausesAndResumesAndMainMenuResetsTheGame()
    {
        EnterLevel();
        // Dying first and then taking a gem and a key makes deaths, score and keys nonzero, so the
        // menu reset has something to clear.
        Place(Scenes.KillBox);
        Frames(110);
        Place(Scenes.Pickups);
        Place(Scenes.Pickups + 40);
        PauseMenu pause = Find<PauseMenu>();
        Tap(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.True(pause.pauseMenuUI.activeSelf);
        Assert.False(Find<PlayerMovement>().enabled || Find<PlayerCombat>().enabled);
        Tap(KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
        Assert.False(pause.pauseMenuUI.activeSelf);
        Assert.True(Find<PlayerMovement>().enabled && Find<PlayerCombat>().enabled);
        // The game is paused again before LoadMenu, so the final check shows that LoadMenu clears
        // gameIsPaused.
        Tap(KeyCode.Escape);
        pause.LoadMenu();
        Assert.Equal(0, Scene);
        Assert.Equal((0, 0, 0), (Manager.score, Manager.deaths, Manager.numOfKeys));
        Assert.False(PauseMenu.gameIsPaused); //the next game's first Escape pauses
    }

    [Fact]
    public void ParallaxFollowsTheCameraByItsEffectAndWraps()
    {
        EnterLevel();
        Transform background = Find<Parallax>().transform, cam = Find<CameraShaker>().transform;
        cam.position = new Vector3(10, 4);
        Frames(1);
        // With an effect of 0.5 on both axes, a camera at (10, 4) puts the background at (5, 2).
        Assert.Equal((5f, 2f), (background.position.x, background.position.y));
        cam.position = new Vector3(50, 0);
        Frames(2);
        // Half of 50 is 25; the expected 45 is 25 plus the background sprite's width of 20.
        Assert.Equal(45, background.position.x);
    }

    [Fact]
    public void RoomShowsItsChildrenWhileThePlayerIsInside()
    {
        EnterLevel();
        GameObject child = Find<RoomCamera>().transform.Cast<Transform>().Single().gameObject;
        Place(Scenes.Room);
        Assert.True(child.activeSelf);
        Place(Scenes.Room - 5);
        Assert.False(child.activeSelf);
        Place(Scenes.Room);
        Host.Press(KeyCode.S);
        Frames(1);
        Place(Scenes.Room - 5);
        // Leaving while holding down keeps the room's child shown.
        Assert.True(child.activeSelf);
    }

    [Fact]
    public void WindAreaSetsGravityOnEnterAndExit()
    {
        EnterLevel();
        // The bare Rigidbody2D shows WindArea's gravity changes apart from the player's body: 4
        // inside the area and 17 after leaving it.
        Rigidbody2D body = new GameObject("Body").AddComponent<Rigidbody2D>();
        Find<WindArea>().playerRb = body;
        Place(Scenes.Wind);
        Assert.Equal(4, body.gravityScale);
        Place(Scenes.Wind - 5);
        Assert.Equal(17, body.gravityScale);
    }

    [Fact]
    public void HudTextsAreHandedToTheGameManager()
    {
        EnterLevel();
        // After both are cleared, a single frame is enough for SetScore and SetDeaths to hand the
        // texts back.
        Manager.scoreText = Manager.deathsText = null;
        Frames(1);
        Assert.Same(GameObject.Find("ScoreText").GetComponent<TMP_Text>(), Manager.scoreText);
        Assert.Same(GameObject.Find("DeathsText").GetComponent<TMP_Text>(), Manager.deathsText);
        Assert.Equal(("0", "0"), (Manager.scoreText.text, Manager.deathsText.text));
    }

    [Fact]
    public void RandomItemPicksByWeightAndBossDropReturnsTheBossDrop()
    {
        Scenes.Boot();
        GameObject rare = new GameObject("Rare"), common = new GameObject("Common"), never = new GameObject("Never"), boss = new GameObject("Boss");
        RandomItem drops = new GameObject("Drops").AddComponent<RandomItem>();
        // The weights are 1, 0 and 3, a total of 4, so "common" should come up about 3/4 of the
        // time, checked between 0.7 and 0.8 over 4000 draws. The item with weight 0 never comes
        // up.
        drops.items = new[] { new Item { obj = rare, randomWeight = 1 }, new Item { obj = never }, new Item { obj = common, randomWeight = 3 } };
        drops.bossDrop = new Item { obj = boss };
        Frames(1);
        GameObject[] draws = Enumerable.Range(0, 4000).Select(_ => drops.GetRandomItem()).ToArray();
        Assert.DoesNotContain(never, draws);
        Assert.InRange(draws.Count(d => d == common) / 4000.0, 0.7, 0.8);
        Assert.Same(boss, drops.BossDrop());
    }

    [Fact]
    public void MovementRulesCrouchSlowsHeldJumpRisesHigherAttackReachesTheFacedSide()
    {
        EnterLevel();
        Host.Press(KeyCode.D);
        Frames(2);
        float run = Body.velocity.x;
        Host.Press(KeyCode.S);
        Frames(2);
        // Crouching scales the run speed by crouchSpeed (0.36 of it by default), so the speed
        // stays above zero but below the full run.
        Assert.InRange(Body.velocity.x, 0.1f, run - 0.1f);
        Host.Release(KeyCode.S);
        Host.Release(KeyCode.D);
        Frames(2);
        Host.Press(KeyCode.Space);
        Frames(2);
        float jump = Body.velocity.y;
        Place(0, 3);
        // While Space is held and the player is rising, longerJumpForce is added each step, so the
        // vertical speed goes above the first reading.
        Assert.True(Body.velocity.y > jump);
        Host.Release(KeyCode.Space);
        Frames(1);
        jump = Body.velocity.y;
        Frames(1);
        // Once Space is released, no extra force is added, and the vertical speed stays the same
        // from one frame to the next.
        Assert.Equal(jump, Body.velocity.y);
        Tap(KeyCode.A);
        Frames(1);
        // Facing left, the attack point reaches an enemy 1.5 units to the player's left.
        Place(Scenes.Enemy + 1.5f);
        Tap(KeyCode.Mouse0);
        Frames(15);
        Assert.Equal(60, Find<Enemy>().health);
    }

    [Fact]
    public void HealthRulesNoHealingAboveHeartsOnePickupEachNoMovesWhenDead()
    {
        EnterLevel();
        // Big health at full health changes nothing, because Health caps health at twice the
        // hearts.
        Place(Scenes.Pickups + 30); //big health at full health
        Assert.Equal(6, Hp.health);
        Place(Scenes.Pickups);
        Place(0);
        // Touching the gem again before it disappears still scores only once.
        Place(Scenes.Pickups); //back before the gem is gone
        Assert.Equal(1, Manager.score);
        Place(Scenes.KillBox);
        Tap(KeyCode.A);
        Frames(1);
        // After death the player no longer turns, so localScale.x stays 1.
        Assert.Equal(1, Hp.transform.localScale.x);
    }
}
