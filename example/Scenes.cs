/*
 * Builds the title and the level in code and wires their scripts to each other. Register gives
 * SceneManager a builder for each build index; each LoadScene removes every object not kept, runs
 * the builder, then wakes the new active objects. Make creates, places and activates each object
 * and records it in all under its name, which is how Program finds objects later. Serialized sets
 * private serialized fields by reflection, as the inspector would.
 */
using System.Collections.Generic;
using System.Reflection;
using Cinemachine;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds the title (build index 0) and the level (build index 1) from the game's scripts, as the
/// scene files would. Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>The objects of the scenes built last, by name.</summary>
    public static readonly Dictionary<string, GameObject> all = new Dictionary<string, GameObject>();

    /// <summary>
    /// Must run before the first LoadScene, which indexes builders directly and throws
    /// KeyNotFoundException for an unregistered build index.
    /// </summary>
    public static void Register()
    {
        SceneManager.builders[0] = Title;
        SceneManager.builders[1] = Level;
    }

    /// <summary>
    /// An object made inactive is not woken here; its Awake waits until something activates it,
    /// while active ones are woken together after the builder returns.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", bool active = true, float x = 0, float y = 0, float z = 0)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, z);
        o.SetActive(active);
        // A later object with the same name replaces the entry; title entries the level does not
        // reuse stay behind as destroyed objects, and Menu and Fader, made by both scenes, point
        // to the level's after it loads.
        return all[name] = o;
    }

    // Sets a [SerializeField] private field, as the inspector would.
    static void Serialized(object script, string field, float value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

    static void Title()
    {
        var menu = Make("Menu");
        menu.AddComponent<menuManager>().screenFader = Make("Fader").AddComponent<Animator>();
        var controls = menu.AddComponent<ControlsMenu>();
        controls.startingMenuButtons = new[] { Make("PlayButton"), Make("ControlsButton"), Make("InstructionsButton") };
        controls.backButton = Make("BackButton", active: false);
        controls.ControlImages = new[] { Make("ControlsImage", active: false) };
        controls.Instructions = new[] { Make("InstructionsPage1", active: false), Make("InstructionsPage2", active: false) };
    }

    /// <summary>
    /// The frame loop visits objects in creation order and each object's scripts in the order
    /// added, so moving lines here can change which script reacts first within a frame.
    /// </summary>
    static void Level()
    {
        // Starts inactive and is given to playerDeath below; Program later finds it by its
        // explosionOnEnable and reads the velocity its Rigidbody gets.
        var debris = Make("Debris", active: false);
        debris.AddComponent<Rigidbody>();
        debris.AddComponent<explosionOnEnable>();
        debris.AddComponent<ResetTransformOnEnable>();
        var virtualCamera = Make("VirtualCamera").AddComponent<CinemachineVirtualCamera>();
        // Without this, GetCinemachineComponent finds no noise component and returns null.
        virtualCamera.AddCinemachineComponent<CinemachineBasicMultiChannelPerlin>();

        var player = Make("Player", "Player", y: 1);
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        player.AddComponent<WASD_Movement>();
        player.AddComponent<SpacebarJump>();
        player.AddComponent<SelfGravityModifier>();
        player.AddComponent<AD_Rotation>();
        // The legs Animator sits on its own Legs object, where Program reads isMoving.
        player.AddComponent<ActivateRunAnim>().legsController = Make("Legs").AddComponent<Animator>();
        player.AddComponent<playerHealth>();
        player.AddComponent<Renderer>();
        player.AddComponent<dmgFlash>();
        player.AddComponent<playerDeath>().dedSelf = debris;
        var shake = player.AddComponent<CameraShakeScript>();
        shake.virtualCamera = virtualCamera;
        shake.lFist = Make("LeftFist");
        shake.rFist = Make("RightFist");

        Make("Camera", y: 1.6f).AddComponent<LookWithMouse>().playerBody = player.transform;
        Make("LookRig").AddComponent<MouseHorizontalRotation>();
        Make("LookRigCamera").AddComponent<MouseVerticalRotation>();
        // Program passes this collider to the player's trigger messages to report touching and
        // leaving the ground.
        Make("Ground", "Ground").AddComponent<Collider>();

        var eyes = Make("Eyes", y: 1.6f);
        var eyeManager = eyes.AddComponent<EyeManager>();
        // The mixer below watches this same object as its audioTrigger.
        eyeManager.sceneLight = Make("SceneLight", "Lights");
        eyeManager.eyeBar = Make("EyeBar");
        // Burst and Lightning are each shared by two scripts: Burst by BurstLight and
        // burnoutEyesSound.beeg, Lightning by EyesBurnOut and burnoutEyesSound.smol.
        var burst = Make("Burst").AddComponent<ParticleSystem>();
        var lightning = Make("Lightning").AddComponent<ParticleSystem>();
        var burstLight = eyes.AddComponent<BurstLight>();
        burstLight.psUltimate = burst;
        burstLight.eyeLocation = eyes.transform;
        var burnOut = eyes.AddComponent<EyesBurnOut>();
        burnOut.smolLightning = lightning;
        burnOut.eyeLocation = eyes.transform;
        eyes.AddComponent<LocationLightsOut>().shockwaves = Make("Shockwaves").AddComponent<ParticleSystem>();
        eyes.AddComponent<Renderer>();
        eyes.AddComponent<ColorSwitchOnEyeLife>().GlowMat = new Material();
        eyes.AddComponent<AudioSource>();
        var burnoutSound = eyes.AddComponent<burnoutEyesSound>();
        burnoutSound.beeg = burst;
        burnoutSound.smol = lightning;

        var pickup = Make("LightPickup", x: 5, y: 1);
        pickup.AddComponent<Collider>();
        pickup.AddComponent<AudioSource>();
        pickup.AddComponent<LightPickUp>();
        pickup.AddComponent<handPickup>();

        Make("EnemyCounter").AddComponent<EnemyCounter>();
        // Starts inactive with stoppingDistance 2 and lookRadius 30; the spawner below gets it in
        // enemyPrefabs, and FindObjectsOfType skips it while it stays inactive.
        var enemy = Make("Enemy", "Enemy", false);
        enemy.AddComponent<Collider>();
        enemy.AddComponent<NavMeshAgent>().stoppingDistance = 2;
        Serialized(enemy.AddComponent<EnemyController>(), "lookRadius", 30);
        enemy.AddComponent<EnemyHealth>();
        enemy.AddComponent<Renderer>();
        enemy.AddComponent<dmgFlash>();
        var spawnerObject = Make("EnemySpawner", z: 20);
        spawnerObject.AddComponent<Collider>();
        var spawner = spawnerObject.AddComponent<EnemySpawner>();
        spawner.enemyPrefabs = new[] { enemy };
        Serialized(spawner, "spawnMinZ", 2);
        Serialized(spawner, "spawnMaxZ", 4);
        Serialized(spawner, "spawninterval", 1);
        Make("PlayerAttack", "PlayerAttack").AddComponent<Collider>();

        // Tagged EnemyAttack, one of the two tags playerHealth counts as a hit; the boss is tagged
        // Enemy, the other.
        var projectile = Make("Projectile", "EnemyAttack", false);
        projectile.AddComponent<Collider>();
        projectile.AddComponent<ProjectileScript>();
        var boss = Make("Boss", "Enemy", false, z: 30);
        boss.AddComponent<EnemyHealth>();
        var shoot = boss.AddComponent<BossShootScript>();
        shoot.projectile = projectile;
        shoot.projectSpawn = Make("BossGun", y: 2, z: 28).transform;
        // A yaw of 180 turns the gun's forward from (0, 0, 1) to (0, 0, -1), from z 28 back toward
        // the origin.
        shoot.projectSpawn.rotation = Quaternion.Euler(0, 180, 0);
        Serialized(shoot, "fireRate", 1);
        var bossSpawner = Make("BossSpawner").AddComponent<BossSpawnerScript>();
        bossSpawner.boss = boss;
        bossSpawner.bossSpawn = boss.transform;

        var checkpoint = Make("Checkpoint", x: -10, y: 1);
        checkpoint.AddComponent<Collider>();
        var locator = checkpoint.AddComponent<PlayerSpawnPointLocator>();
        locator.selfSpawnPoint = checkpoint.transform;
        locator.pSelf = checkpoint.AddComponent<ParticleSystem>();
        Make("SpawnPoint", "SpawnPoint", y: 1);

        var pauser = Make("Pause").AddComponent<pause>();
        pauser.pauseMenu = Make("PauseMenu", active: false);
        pauser.boss = boss;
        pauser.winningText = Make("WinningText", active: false);
        // The level makes its own Menu and Fader, which replace the title's entries in all.
        Make("Menu").AddComponent<menuManager>().screenFader = Make("Fader").AddComponent<Animator>();

        // Both tracks sit on the player's own object, so they are kept with it across loads.
        var music = Make("Music").AddComponent<InGameMusicPlayer>();
        music.mainMusic = music.gameObject.AddComponent<AudioSource>();
        music.darkMusic = music.gameObject.AddComponent<AudioSource>();

        var lightsOutSound = Make("LightsOutSound");
        lightsOutSound.AddComponent<AudioSource>();
        var mixer = lightsOutSound.AddComponent<NonArrMixer>();
        mixer.audioTrigger = eyeManager.sceneLight;
        mixer.pitchRange = new Vector2(0.8f, 1.2f);

        // Program records the lowest and highest x this object reaches after every frame.
        Make("Platform", x: 10).AddComponent<pingPongTransform>().travelDistance = new Vector3(4, 0, 0);
    }
}
