// The start: does the engine's part for the game's scripts. It builds the scenes, plays a short
// session with scripted input and the contacts a physics engine would report, and prints what each
// job did, read back from the objects.
using System;
using Cinemachine;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

float platformLow = float.MaxValue, platformHigh = float.MinValue;
// Looks an object up in Scenes.all, which holds the latest object made under each name; an unknown
// name throws KeyNotFoundException, and after a load, a name the new scene does not reuse still
// gives the old, destroyed object.
GameObject O(string name) => Scenes.all[name];
Collider C(string name) => O(name).GetComponent<Collider>();
bool On(string name) => O(name).activeInHierarchy;
void Run(float seconds)
{
    // Plays seconds / Engine.step frames, rounded: 0.1 s is 5 frames, 2.4 s is 120, and
    // Engine.step itself is 1.
    for (var i = 0; i < Math.Round(seconds / Engine.step); i++)
    {
        Engine.Frame();
        platformLow = Math.Min(platformLow, O("Platform").transform.position.x);
        platformHigh = Math.Max(platformHigh, O("Platform").transform.position.x);
    }
}
// Holds the key for one frame, where GetKeyDown and GetButtonDown see a new press, then releases
// it for a frame; without that frame the key would still be in the previous frame's set and the
// next Press would not count as new.
void Press(object key)
{
    Input.Hold(key);
    Run(Engine.step);
    Input.Hold(key, false);
    Run(Engine.step);
}

// Builders must be registered before the first LoadScene, which looks them up by build index.
Scenes.Register();
SceneManager.LoadScene(0);
var controls = O("Menu").GetComponent<ControlsMenu>();
controls.displayControls();
var controlsPage = $"controls {On("ControlsImage")}, back {On("BackButton")}, buttons {On("PlayButton")}";
controls.displayInstructions();
var instructionsPage = $"instructions {On("InstructionsPage1")}";
controls.displayMenu();
// The fader is read before NextScene, because loading the level makes a new Fader under the same
// name.
O("Menu").GetComponent<menuManager>().FadeOut();
Console.WriteLine($"14 Menus: controls page shows {controlsPage}; {instructionsPage}; back shows buttons {On("PlayButton")}, " +
    $"hides controls {On("ControlsImage")}, instructions {On("InstructionsPage1")}, back {On("BackButton")}; FadeOut set {O("Fader").GetComponent<Animator>().GetBool("FadeOut")}");
O("Menu").GetComponent<menuManager>().NextScene();
Console.WriteLine($"14 Menus: NextScene loads build index {SceneManager.GetActiveScene().buildIndex}");

var player = O("Player");
var body = player.GetComponent<Rigidbody>();
var legs = O("Legs").GetComponent<Animator>();
Input.SetAxis("Vertical", 1);
Run(0.1f);
var forward = body.velocity;
var running = legs.GetBool("isMoving");
Input.SetAxis("Vertical", 0);
// The side axis is held through the frame in which A is newly pressed, and cleared before D so D's
// frame has no side input.
Input.SetAxis("Horizontal", -1);
Press(KeyCode.A);
var side = body.velocity;
var facingA = player.transform.eulerAngles.y;
Input.SetAxis("Horizontal", 0);
Press(KeyCode.D);
Console.WriteLine($"1 Move: W gives velocity {forward}, legs running {running}; A gives {side} and faces y {facingA}; " +
    $"D faces y {player.transform.eulerAngles.y}; released: velocity {body.velocity}, legs running {legs.GetBool("isMoving")}");

// This plays the contact a physics engine would report while the player touches the ground, so the
// Jump below starts grounded.
player.SendMessage("OnTriggerStay", C("Ground"));
Press("Jump");
var jumped = body.velocity.y;
player.SendMessage("OnTriggerExit", C("Ground"));
body.velocity = new Vector3(0, -2, 0); // gravity has turned the jump into a fall
Run(Engine.step);
var falling = body.velocity.y;
Press("Jump");
var airJump = body.velocity.y;
// With y 4 and the ground touched again, one frame shows what the grounded player's scripts do to
// an upward velocity.
body.velocity = new Vector3(0, 4, 0); // landed, then bumped upwards
player.SendMessage("OnTriggerStay", C("Ground"));
Run(Engine.step);
Console.WriteLine($"2 Jump: on the ground Jump sets y velocity {jumped}; falling at -2 becomes {falling:0.###} in a frame; " +
    $"Jump in the air leaves {airJump:0.###}; grounded, y 4 becomes {body.velocity.y}");

var yaw = player.transform.eulerAngles.y;
Input.SetAxis("Mouse X", 1);
Input.SetAxis("Mouse Y", 1);
Run(2.4f);
Input.SetAxis("Mouse X", 0);
Input.SetAxis("Mouse Y", 0);
Console.WriteLine($"3 Look: cursor {Cursor.lockState}; camera pitch {O("Camera").transform.eulerAngles.x:0.#}, player yaw {yaw:0.#} -> " +
    $"{player.transform.eulerAngles.y:0.#}; rig yaw {O("LookRig").transform.eulerAngles.y:0.#}, rig pitch {O("LookRigCamera").transform.eulerAngles.x:0.#}");

var noise = O("VirtualCamera").GetComponent<CinemachineVirtualCamera>().GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
// Mouse button 0 is held as a boxed int; the held set compares by Equals, so GetMouseButton(0)
// finds it.
Input.Hold(0);
Run(Engine.step);
var held = $"fists {On("LeftFist")}/{On("RightFist")}, amplitude {noise.m_AmplitudeGain}, frequency {noise.m_FrequencyGain}";
Input.Hold(0, false);
Run(Engine.step);
var released = $"fists {On("LeftFist")}/{On("RightFist")}, amplitude {noise.m_AmplitudeGain}";
Run(0.4f);
Console.WriteLine($"4 Attack shake: held at health {playerHealth.health}: {held}; released: {released}, 0.4 s later amplitude {noise.m_AmplitudeGain}");

var effect = O("Checkpoint").GetComponent<ParticleSystem>();
O("Checkpoint").SendMessage("OnTriggerEnter", C("Player"));
var firstEntry = effect.isPlaying;
// isPlaying stays true until Stop, so without this the second entry could not show whether the
// effect plays again.
effect.Stop(); // the effect has ended
O("Checkpoint").SendMessage("OnTriggerEnter", C("Player"));
Console.WriteLine($"12 Checkpoint: spawn point moved to {O("SpawnPoint").transform.position}, effect played {firstEntry}; entering again plays it {effect.isPlaying}");

// Pause, resume, then pause again so that SetTIme is called from the paused state; one frame runs
// before the result is read.
Press(KeyCode.Escape);
var paused = $"timeScale {Time.timeScale}, pause menu {On("PauseMenu")}";
Press(KeyCode.Escape);
var resumed = $"timeScale {Time.timeScale}, pause menu {On("PauseMenu")}";
Press(KeyCode.Escape);
O("Menu").GetComponent<menuManager>().SetTIme();
Run(Engine.step);
Console.WriteLine($"13 Pause: Esc gives {paused}; Esc again {resumed}; paused then SetTIme: timeScale {Time.timeScale}, pause menu {On("PauseMenu")}");

var eyes = O("Eyes");
var eyeRenderer = eyes.GetComponent<Renderer>();
// The renderer's first material read gives it its own copies and later reads return that same
// array, so comparing with this reference later shows whether a script swapped the material.
var original = eyeRenderer.material;
var lightning = O("Lightning").GetComponent<ParticleSystem>();
var shockwaves = O("Shockwaves").GetComponent<ParticleSystem>();
var music = O("Music").GetComponent<InGameMusicPlayer>();
Console.WriteLine($"5 Eye light: at {Time.time:0.##} s the light is {EyeManager.eyeHealth:0.#} and the bar x {O("EyeBar").transform.localScale.x:0.###}");
while (EyeManager.eyeHealth > 0) Run(Engine.step);
// The loop stops after the frame in which the light reached zero; scripts earlier in the frame
// order may have read it before the change, so one more frame lets all of them see it empty.
Run(Engine.step);
Console.WriteLine($"5 Eye light: empty at {Time.time:0.##} s: bar x {O("EyeBar").transform.localScale.x}, scene light {On("SceneLight")}, " +
    $"glow material {eyeRenderer.material == eyes.GetComponent<ColorSwitchOnEyeLife>().GlowMat}, lightning {lightning.isPlaying} at {lightning.transform.position}, " +
    $"shockwaves {shockwaves.isPlaying}, burnout sound {eyes.GetComponent<AudioSource>().isPlaying} at volume {eyes.GetComponent<AudioSource>().volume}");
Console.WriteLine($"15 Music: lights out: dark {music.darkMusic.volume}, main {music.mainMusic.volume}");
var mixerSound = O("LightsOutSound").GetComponent<AudioSource>();
Console.WriteLine($"16 Toggle sounds: lights turned off: sound {mixerSound.isPlaying} at pitch {mixerSound.pitch:0.##} (range 0.8 to 1.2)");
lightning.Stop(); // the lightning has ended
Run(1);
Console.WriteLine($"5 Eye light: 1 s later lightning {lightning.isPlaying}, shockwaves {shockwaves.isPlaying}");

var pickup = O("LightPickup");
var pickupSound = pickup.GetComponent<AudioSource>();
pickup.SendMessage("OnTriggerEnter", C("Player"));
var refilled = EyeManager.eyeHealth;
Run(Engine.step);
Console.WriteLine($"6 Pickup: contact refills the light to {refilled}, pickup shown {On("LightPickup")}; its sound on first showing {pickupSound.isPlaying}");
// If the pickup was hidden, SetActive(true) runs its OnEnable at once, so the sound can be read
// without playing a frame.
pickup.SetActive(true);
Console.WriteLine($"6 Pickup: shown again, its sound plays {pickupSound.isPlaying}");
Console.WriteLine($"5 Eye light: refilled: scene light {On("SceneLight")}, original material {eyeRenderer.material == original}, shockwaves {shockwaves.isPlaying}");
Console.WriteLine($"15 Music: lights on: dark {music.darkMusic.volume}, main {music.mainMusic.volume}");

// The player stays in the trigger for 125 frames, then is out of it for 100; FindObjectsOfType
// counts only active objects, so the inactive Enemy template is never among them.
O("EnemySpawner").SendMessage("OnTriggerEnter", C("Player"));
Run(2.5f);
var enemies = UnityEngine.Object.FindObjectsOfType<EnemyController>();
var places = string.Join(" ", Array.ConvertAll(enemies, e => e.transform.position.z.ToString("0.##")));
O("EnemySpawner").SendMessage("OnTriggerExit", C("Player"));
Run(2);
Console.WriteLine($"8 Enemies come: in the trigger for 2.5 s: {enemies.Length} enemies at z {places}; 2 s after leaving: " +
    $"{UnityEngine.Object.FindObjectsOfType<EnemyController>().Length}; destination {enemies[0].GetComponent<NavMeshAgent>().destination} (player at {player.transform.position})");
var victim = enemies[0].gameObject;
// z 1.5 is within the stoppingDistance of 2 set in Scenes, for a player near the origin.
victim.transform.position = new Vector3(0, 1, 1.5f); // its agent has brought it close
Run(1);
Console.WriteLine($"8 Enemies come: inside stoppingDistance the enemy turns to yaw {victim.transform.eulerAngles.y:0.#}, facing the player");

var health = victim.GetComponent<EnemyHealth>();
// Reading materials gives this enemy its own array, and the renderer returns that array from then
// on, so this Material is the one it keeps unless a script replaces it.
var emission = victim.GetComponent<Renderer>().materials[0];
// Hits: one, one straight after, then two each after 15 frames (0.3 s), and a last frame so the
// final hit takes effect.
victim.SendMessage("OnTriggerEnter", C("PlayerAttack"));
var hit = $"health {health.enemyHealth}, emission {emission.GetColor("_EmissionColor")}";
victim.SendMessage("OnTriggerStay", C("PlayerAttack"));
var again = health.enemyHealth;
Run(0.3f);
var after = $"health {health.enemyHealth}, emission {emission.GetColor("_EmissionColor")}";
victim.SendMessage("OnTriggerStay", C("PlayerAttack"));
Run(0.3f);
victim.SendMessage("OnTriggerStay", C("PlayerAttack"));
Run(Engine.step);
Console.WriteLine($"9 Enemies die: first hit: {hit}; hit again at once: health {again}; 0.3 s later the flash is over: {after}; " +
    $"two more hits, each after dmgTimer: active {victim.activeInHierarchy}, kills {EnemyCounter.deadEnemies}, health restored {health.enemyHealth}");

Run(Engine.step);
var bossActive = On("Boss");
Run(1.5f);
var shots = UnityEngine.Object.FindObjectsOfType<ProjectileScript>();
var first = shots[0].gameObject;
Console.WriteLine($"10 Boss: after the first kill the boss is active {bossActive}; 1.5 s later {shots.Length} projectiles, the first at {first.transform.position} (fired from {O("BossGun").transform.position})");
// 620 frames bring the time since the boss check to 13.9 s (75 + 620 frames of 0.02 s), and 10
// more to 14.1 s.
Run(12.4f);
var before = first.activeInHierarchy;
Run(0.2f);
Console.WriteLine($"10 Boss: the first projectile is active {before} just before 14 s, {first.activeInHierarchy} just after; in flight now {UnityEngine.Object.FindObjectsOfType<ProjectileScript>().Length}");

pickup.SendMessage("OnTriggerEnter", C("Player"));
lightning.Stop(); // the lightning has ended
Run(Engine.step);
var living = UnityEngine.Object.FindObjectsOfType<EnemyHealth>().Length;
var kills = EnemyCounter.deadEnemies;
Press(KeyCode.F);
var burst = O("Burst").GetComponent<ParticleSystem>();
Console.WriteLine($"7 Burst: F at light 100: light {EyeManager.eyeHealth}, burst {burst.isPlaying} at {burst.transform.position}; " +
    $"active enemies and boss {living} -> {UnityEngine.Object.FindObjectsOfType<EnemyHealth>().Length}, kills {kills} -> {EnemyCounter.deadEnemies}; " +
    $"burnout sound at volume {eyes.GetComponent<AudioSource>().volume}");
Press(KeyCode.Escape);
Console.WriteLine($"13 Win: boss active {On("Boss")}, winning text {On("WinningText")}, timeScale {Time.timeScale}; after Esc: timeScale {Time.timeScale}, pause menu {On("PauseMenu")}");

// Both tags, Enemy and EnemyAttack, take one health each in playerHealth.OnCollisionEnter, which
// disables the player at zero.
foreach (var attacker in new[] { "Enemy", "Projectile", "Enemy" })
    player.SendMessage("OnCollisionEnter", new Collision(O(attacker)));
// Active explosionOnEnable components come in creation order, so index 0 is the first debris
// object that became active.
var piece = UnityEngine.Object.FindObjectsOfType<explosionOnEnable>()[0];
Console.WriteLine($"11 Player dies: three hits leave health {playerHealth.health}, player active {player.activeInHierarchy}; " +
    $"a debris piece at {piece.transform.position}, yaw {piece.transform.eulerAngles.y:0.#} (player at {player.transform.position}, yaw {player.transform.eulerAngles.y:0.#}) " +
    $"is blown apart at {piece.GetComponent<Rigidbody>().velocity}");
Console.WriteLine($"17 Platform: from x 10 it swung between x {platformLow:0.##} and {platformHigh:0.##}");

var levelMenu = O("Menu").GetComponent<menuManager>();
levelMenu.SetTIme();
levelMenu.FadeToTitle();
var toTitle = O("Fader").GetComponent<Animator>().GetBool("ToTitle");
// Loading the title removes every object not marked with DontDestroyOnLoad; music kept compares
// the music player found earlier with the static Instance.
levelMenu.TitleScreen();
Console.WriteLine($"14 Menus: FadeToTitle set {toTitle}; TitleScreen loads build index {SceneManager.GetActiveScene().buildIndex}; music kept {InGameMusicPlayer.Instance == music}");
// The level is built again with its own Music object; second == null is true once Destroy has been
// called on it, because the engine's Object equality treats destroyed objects as null.
O("Menu").GetComponent<menuManager>().NextScene();
var second = O("Music").GetComponent<InGameMusicPlayer>();
Run(Engine.step);
Press(KeyCode.F);
Run(Engine.step);
Console.WriteLine($"15 Music: level loaded again: second player destroyed {second == null}, the first kept {InGameMusicPlayer.Instance == music}; " +
    $"the new scene's lights out: dark {music.darkMusic.volume}, main {music.mainMusic.volume}");
