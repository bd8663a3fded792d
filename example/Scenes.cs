/*
 * Builds the game's scenes from code and lays the level out for the tests. Boot clears the Host
 * state and registers Menu for build index 0 and Level for indices 1 and 2. It then creates the
 * GameManager and AudioManager, which call DontDestroyOnLoad in Awake and so outlive scene loads,
 * and loads scene 0. Level assembles the player, camera, HUD and pause menu, then places one
 * object for each mechanic along the x axis at the constants below. The Obj and Collider helpers
 * create named, tagged, positioned objects, with a circle collider on a named layer for Collider.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using TMPro;

// The build settings: engine scenes are not written, these builders stand in for them, plainly.
// Things in a level stand apart on a line, so that each is reached by putting the player at its x.
public static class Scenes
{
    //ladder, one-way platform, wind, room, hazard, kill box, the five pickups, enemy, lever, exit
    public const float Ladder = 10, Platform = 20, Wind = 30, Room = 40, Hazard = 50, KillBox = 60, Pickups = 70, Enemy = 120, Lever = 130, Exit = 140;

    //PlayerRun at 4 and PlayerJump at 5, the indices PlayerMovement asks for
    public static readonly string[] SoundNames = { "PlayerSwordHit", "PlayerSwordSwipe", "Low Health", "GemPickup", "PlayerRun", "PlayerJump", "HeartContPickup", "HealthPickupSmall", "HealthPickupBig", "LeverActivated" };

    //the objects that live across scenes, then the main menu
    public static void Boot()
    {
        // Destroys every object and clears coroutines, input and time, so calling Boot again
        // starts a fresh game.
        Host.Reset();
        // gameIsPaused is static and Reset leaves it alone, so a pause left over from an earlier
        // game would make the next Escape resume instead of pause.
        PauseMenu.gameIsPaused = false;
        Host.scenes[0] = Menu;
        // Both level indices use the same builder, so level two has the same layout as level one.
        Host.scenes[1] = Host.scenes[2] = Level;
        new GameObject("GameManager").AddComponent<GameManager>();
        GameObject audio = new GameObject("AudioManager");
        audio.SetActive(false); //inspector values come before Awake
        // Each sound gets a 0.5 second clip, and only "PlayerRun" and "Low Health" loop.
        audio.AddComponent<AudioManager>().sounds = SoundNames.Select(n => new Sound { name = n, clip = new AudioClip(n, 0.5f), loop = n == "PlayerRun" || n == "Low Health" }).ToArray();
        audio.SetActive(true);
        // Build index 0 is the Menu builder registered above.
        SceneManager.LoadScene(0);
    }

    public static void Menu()
    {
        // Every scene needs a LevelLoader, because GameManager.Restart finds one with
        // FindObjectOfType to reload the level.
        AddLoader();
        GameObject canvas = Obj("Canvas");
        canvas.AddComponent<MainMenu>();
        // OptionsMenu writes the "Vol" value into this mixer, and the tests read it back from the
        // same mixer.
        canvas.AddComponent<OptionsMenu>().mixer = new AudioMixer();
    }

    public static void Level()
    {
        AddLoader();
        GameObject player = Obj("Player", 0, 0, null, "Player");
        Rigidbody2D rb = player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<CircleCollider2D>(); //feet
        CharacterController2D controller = player.AddComponent<CharacterController2D>();
        controller.whatIsGround = LayerMask.GetMask("Ground");
        // The ground check sits 0.5 below the player's origin, and CharacterController2D overlaps
        // a 0.2 radius circle there against the Ground layer.
        controller.groundCheck = Obj("GroundCheck", 0, -0.5f, player.transform).transform;
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.dust = Obj("Dust", 0, -0.5f, player.transform).AddComponent<ParticleSystem>();
        movement.whatIsLadder = LayerMask.GetMask("Ladder");
        movement.distance = 1f;
        PlayerCombat combat = player.AddComponent<PlayerCombat>();
        // The point is one unit ahead in local space, so when CharacterController2D sets
        // localScale.x to -1 the reach moves to the left side.
        GameObject attackPoint = Obj("AttackPoint", 1, 0, player.transform, "AttackPoint");
        attackPoint.AddComponent<CapsuleCollider2D>().isTrigger = true;
        combat.attackPoint = attackPoint.transform;
        combat.enemyLayers = LayerMask.GetMask("Enemies");
        combat.numOfFlashes = 1;
        combat.flashDuration = 0.1f;
        combat.flashColor = new Color(1, 0, 0);
        combat.regularColor = new Color(1, 1, 1);
        player.AddComponent<Health>();
        Obj("PlayerSprite", 0, 0, player.transform).AddComponent<SpriteRenderer>();

        GameObject cam = Obj("Main Camera");
        cam.AddComponent<CameraShaker>();
        cam.AddComponent<Freezer>();
        GameObject background = Obj("Background");
        background.AddComponent<SpriteRenderer>().sprite = new Sprite { size = new Vector2(20, 10) };
        Parallax parallax = background.AddComponent<Parallax>();
        parallax.cam = cam;
        // These fields are set through Host.Set because the inspector would normally fill them,
        // and that method also reaches non-public fields.
        Host.Set(parallax, "parallaxEffect", 0.5f);
        Host.Set(parallax, "yParallaxEffect", 0.5f);
        Host.Set(parallax, "useYParallax", true);

        Obj("ScoreText").AddComponent<TMP_Text>().gameObject.AddComponent<SetScore>();
        Obj("DeathsText").AddComponent<TMP_Text>().gameObject.AddComponent<SetDeaths>();
        PauseMenu pause = Obj("PauseMenu").AddComponent<PauseMenu>();
        pause.pauseMenuUI = Obj("PauseMenuUI", 0, 0, pause.transform);
        pause.pauseMenuUI.SetActive(false);

        // The ground is at x 0, so placing the player at 0 puts it back on solid footing.
        Collider("Ground", 0, -1, false, "Ground");
        Collider("Ladder", Ladder, 0, true, "Ladder");
        // The platform is on the Ground layer so that the ground check counts it.
        GameObject platform = Collider("Platform", Platform, -1, false, "Ground");
        platform.AddComponent<PlatformEffector2D>();
        platform.AddComponent<OneWayPlatform>();
        Collider("WindArea", Wind, 0, true).AddComponent<WindArea>().playerRb = rb;
        GameObject room = Collider("Room", Room, 0, true);
        room.AddComponent<RoomCamera>().player = movement;
        // The room's only child starts inactive, and RoomCamera shows it while the player is
        // inside.
        Obj("RoomParallax", 0, 0, room.transform).SetActive(false);
        Collider("Spikes", Hazard, -1, false, "Hazards");
        Collider("KillBox", KillBox, -1, false, "KillBox");
        for (int i = 0; i < 5; i++)
        {
            // Casting i to the enum names each object after its PickupObject value, and the tests
            // look the objects up by those names.
            GameObject item = Collider(((PickupItem.PickupObject)i).ToString(), Pickups + 10 * i, 0, true);
            item.AddComponent<Animator>();
            item.AddComponent<PickupItem>().currentObject = (PickupItem.PickupObject)i;
        }
        Collider("Enemy", Enemy, 0, true, "Enemies").AddComponent<Enemy>();
        GameObject lever = Collider("Lever", Lever, 0, true);
        lever.AddComponent<SpriteRenderer>();
        Lever leverSwitch = lever.AddComponent<Lever>();
        leverSwitch.leverOn = new Sprite { name = "leverOn" };
        // The door at x 135 has no collider; the lever test expects it to be gone after the lever
        // is flipped.
        leverSwitch.effector = Obj("BlueDoor", Lever + 5, 0);
        leverSwitch.effector.AddComponent<PlatformEffector2D>();
        Collider("LevelExit", Exit, 0, true).AddComponent<LevelExit>();
    }

    static void AddLoader()
    {
        LevelLoader loader = Obj("LevelLoader").AddComponent<LevelLoader>();
        loader.transition = Obj("Crossfade", 0, 0, loader.transform).AddComponent<Animator>();
    }

    static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null, string tag = "Untagged")
    {
        GameObject g = new GameObject(name) { tag = tag };
        // With a null parent the object stays at the root, so localPosition is its world position.
        g.transform.SetParent(parent);
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    static GameObject Collider(string name, float x, float y, bool trigger, string layer = "Default")
    {
        GameObject g = Obj(name, x, y);
        // The layer decides which LayerMask queries, such as ground, ladder or enemy checks, see
        // this collider.
        g.layer = LayerMask.NameToLayer(layer);
        g.AddComponent<CircleCollider2D>().isTrigger = trigger;
        return g;
    }
}
