/*
 * Scenes.Boot must come first, since Step reads GameManager and AudioManager with no null check.
 * After that the run is one fixed sequence where each step builds on the state the earlier ones
 * left: an input or a Place call, then Step, which runs the given number of frames and prints one
 * line of what the game's objects then hold. Place and Tap are shorthands for moving the player
 * and for a one-frame key press.
 */
using System;
using Object = UnityEngine.Object;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

// Does the Unity player's part: starts the game at the main menu and plays one short scripted run.
// The host only presses keys, runs frames and puts the player where physics would have moved it.
Scenes.Boot();
Step("main menu", 1);
Object.FindObjectOfType<MainMenu>().PlayGame(); //the Play button
Step("pressed Play", 60);
Animator animator = Object.FindObjectOfType<PlayerMovement>().GetComponent<Animator>();
Host.Press(KeyCode.D);
animator.Play("PlayerRun"); //what the animation controller does at speed
Step("walking right", 10);
Host.Release(KeyCode.D);
animator.Play("PlayerIdle");
Step("stopped", 2);
Host.Press(KeyCode.Space);
Step("jumped", 2);
Place(0, 3); //the jump lifted the player
Step("in the air", 5);
Host.Release(KeyCode.Space);
Place(0, 0);
Step("landed", 1);
Place(Scenes.Ladder, 0);
Host.Press(KeyCode.W);
Step("climbing the ladder", 5);
Host.Release(KeyCode.W);
Place(Scenes.Platform, 0);
// Fetched once so its rotationalOffset can be printed after the hold on S and again after the
// jump.
PlatformEffector2D platform = GameObject.Find("Platform").GetComponent<PlatformEffector2D>();
Host.Press(KeyCode.S);
Step("holding down on the one-way platform", 20);
Host.Release(KeyCode.S);
Console.WriteLine($"  platform offset {platform.rotationalOffset}");
Host.Press(KeyCode.Space);
Step("jump on the platform", 1);
Host.Release(KeyCode.Space);
Console.WriteLine($"  platform offset {platform.rotationalOffset}");
for (int i = 0; i < 5; i++)
{
    // Pickups stand 10 units apart: i = 2 places the player at Scenes.Pickups + 20.
    Place(Scenes.Pickups + 10 * i, 0);
    Step($"picked up {(PickupItem.PickupObject)i}", 15);
}
Place(Scenes.Enemy, 0);
Step("touched the enemy", 1);
Enemy enemy = Object.FindObjectOfType<Enemy>();
Place(Scenes.Enemy - 1.5f, 0);
for (int i = 0; i < 3; i++)
{
    Host.Press(KeyCode.Mouse0);
    Step("attacked the enemy", 30);
    Host.Release(KeyCode.Mouse0);
    // The kept reference compares equal to null once TakeDamage has destroyed the enemy, through
    // UnityEngine.Object's == operator.
    Console.WriteLine(enemy == null ? "  enemy destroyed" : $"  enemy health {enemy.health}");
}
Place(Scenes.Lever - 1.5f, 0);
Step("hit the lever", 1);
// GameObject.Find returns only active objects, so an inactive door reads as open too.
Console.WriteLine($"  lever sprite {GameObject.Find("Lever").GetComponent<SpriteRenderer>().sprite.name}, door {(GameObject.Find("BlueDoor") == null ? "open" : "closed")}");
Tap(KeyCode.Escape, "paused");
Tap(KeyCode.Escape, "resumed");
Place(Scenes.KillBox, 0);
Step("fell on the kill box", 2);
Step("level restarted", 110);
Place(Scenes.Pickups, 0);
// The restart reset score to scoreOnLoad, so this gem counts again.
Step("picked up the gem again", 1);
Place(Scenes.Exit, 0);
Step("reached the exit", 60);
Tap(KeyCode.Escape, "paused in level 2");
Object.FindObjectOfType<PauseMenu>().LoadMenu(); //the Main Menu button
Step("back to the main menu", 1);

// Looked up by name on each call, so it reaches the Player of the current scene after a reload.
void Place(float x, float y) => GameObject.Find("Player").transform.position = new Vector3(x, y);

void Tap(KeyCode key, string what)
{
    Host.Press(key);
    Step(what, 1);
    Host.Release(key);
}

//one line of what the game's classes show after the frames
void Step(string what, int frames)
{
    Host.Frames(frames);
    GameManager manager = Object.FindObjectOfType<GameManager>();
    Health hp = Object.FindObjectOfType<Health>();
    string player = hp == null ? "no player" : $"velocity {hp.GetComponent<Rigidbody2D>().velocity} facing {hp.transform.localScale.x}, health {hp.health} hearts {hp.numOfHearts}";
    string sounds = string.Join(", ", Object.FindObjectOfType<AudioManager>().sounds.Where(s => s.source.isPlaying).Select(s => s.name));
    Console.WriteLine($"{what,-36} scene {SceneManager.GetActiveScene().buildIndex} | {player} | score {Text(manager.scoreText)} deaths {Text(manager.deathsText)} keys {manager.numOfKeys} | paused {PauseMenu.gameIsPaused} | sounds: {sounds}");
}

static string Text(TMP_Text text) => text == null ? "-" : text.text;
