/*
 * Exercises the level's gameplay on the simulated engine. Each test feeds input with Input.SetAxis
 * and Input.Hold, and sends trigger and collision messages with SendMessage where physics would.
 * It advances time with Engine.Frame or Seconds and asserts on components of objects looked up by
 * scene name. LevelTest's helpers turn a duration into a frame count and a key press into a down
 * frame followed by an up frame.
 */
using System;
using Cinemachine;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's world is static, as Unity's is: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a cleared world with the level loaded and its first frame run.</summary>
public abstract class LevelTest
{
    protected LevelTest()
    {
        Engine.Clear();
        Scenes.Register();
        SceneManager.LoadScene(1);
        Engine.Frame();
    }

    protected static GameObject O(string name) => Scenes.all[name];
    protected static Collider C(string name) => O(name).GetComponent<Collider>();
    /// <summary>
    /// Converts a duration into a whole number of Engine.step frames, rounded to nearest. With the
    /// 0.02 s step that the one-frame gravity checks in Jump assume, Seconds(0.4f) runs 20 frames,
    /// and any duration under half a step runs none.
    /// </summary>
    protected static void Seconds(float seconds) => Engine.Frame((int)Math.Round(seconds / Engine.step));

    /// <summary>
    /// Holds the key or button for one frame and releases it on the next, so scripts see both a
    /// press and a release and the key is up again before the test goes on. A press therefore costs
    /// two frames. The object parameter accepts a KeyCode or a button name such as "Jump".
    /// </summary>
    protected static void Press(object key)
    {
        Input.Hold(key);
        Engine.Frame();
        Input.Hold(key, false);
        Engine.Frame();
    }

    /// <summary>
    /// Uses FindObjectsOfType, which in Unity returns only active objects, so the tests use it to
    /// count what is currently live from spawners and pools.
    /// </summary>
    protected static T[] Active<T>() => UnityEngine.Object.FindObjectsOfType<T>();
}

public class JobTests : LevelTest
{
    [Fact]
    public void Move()
    {
        var player = O("Player");
        var body = player.GetComponent<Rigidbody>();
        var legs = O("Legs").GetComponent<Animator>();
        // Full forward input is expected to give a world-space velocity of 10 along -Z within two
        // frames and to set the legs' isMoving flag.
        Input.SetAxis("Vertical", 1);
        Engine.Frame(2);
        Assert.True(body.velocity == new Vector3(0, 0, -10));
        Assert.True(legs.GetBool("isMoving"));
        // Left input with A pressed should turn the player to yaw 90 and move it at 7.5 along +X.
        // The == checks rely on Vector3's 1e-5 tolerance.
        Input.SetAxis("Vertical", 0);
        Input.SetAxis("Horizontal", -1);
        Press(KeyCode.A);
        Assert.Equal(90, player.transform.eulerAngles.y, 3);
        Assert.True(body.velocity == new Vector3(7.5f, 0, 0));
        Assert.True(legs.GetBool("isMoving"));

        // With worldTransform off, input follows the player's facing. After D turns it to yaw 270,
        // backward input still yields 7.5 along +X.
        player.GetComponent<WASD_Movement>().worldTransform = false;
        Input.SetAxis("Vertical", -1);
        Input.SetAxis("Horizontal", 0);
        Press(KeyCode.D);
        Assert.Equal(270, player.transform.eulerAngles.y, 3);
        Assert.True(body.velocity == new Vector3(7.5f, 0, 0));

        // Releasing all input clears isMoving within two frames.
        Input.SetAxis("Vertical", 0);
        Engine.Frame(2);
        Assert.False(O("Legs").GetComponent<Animator>().GetBool("isMoving"));
    }

    [Fact]
    public void Jump()
    {
        var player = O("Player");
        var body = player.GetComponent<Rigidbody>();
        // OnTriggerStay with the ground collider marks the player grounded, so a jump sets the
        // vertical velocity to 10.
        player.SendMessage("OnTriggerStay", C("Ground"));
        Press("Jump");
        Assert.Equal(10, body.velocity.y);

        // Once the ground trigger is left, Jump changes nothing, and the velocity set just before
        // stays at 3.
        player.SendMessage("OnTriggerExit", C("Ground"));
        body.velocity = new Vector3(0, 3, 0);
        Press("Jump");
        Assert.Equal(3, body.velocity.y);
        // With jumpHeightControlled on, one rising frame loses 9.81 * 0.02, taking 3 to about
        // 2.8038. One falling frame loses 1.5 times that, taking -2 to about -2.2943.
        player.GetComponent<SelfGravityModifier>().jumpHeightControlled = true;
        Engine.Frame();
        Assert.Equal(3 - 9.81f * 0.02f, body.velocity.y, 4);
        body.velocity = new Vector3(0, -2, 0);
        Engine.Frame();
        Assert.Equal(-2 - 9.81f * 1.5f * 0.02f, body.velocity.y, 4);

        body.velocity = new Vector3(0, 4, 0);
        // Touching the ground while moving up zeroes the vertical velocity in one frame. A
        // downward velocity on the ground still gets the 1.5 times gravity.
        player.SendMessage("OnTriggerStay", C("Ground"));
        Engine.Frame();
        Assert.Equal(0, body.velocity.y);
        body.velocity = new Vector3(0, -2, 0);
        Engine.Frame();
        Assert.Equal(-2 - 9.81f * 1.5f * 0.02f, body.velocity.y, 4);
    }

    [Fact]
    public void Look()
    {
        // After 100 frames of both mouse axes at 1, the player yaw reads 200 and the look rig yaw
        // 100. The pitches stop at limits: 270 and 280 are -90 and -80 read back through the
        // 0..360 Euler angles.
        Input.SetAxis("Mouse X", 1);
        Input.SetAxis("Mouse Y", 1);
        Engine.Frame(100);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.Equal(270, O("Camera").transform.eulerAngles.x, 1);
        Assert.Equal(200, O("Player").transform.eulerAngles.y, 2);
        Assert.Equal(100, O("LookRig").transform.eulerAngles.y, 2);
        Assert.Equal(280, O("LookRigCamera").transform.eulerAngles.x, 2);

        // Reversing the vertical axis for 200 frames drives both pitches to the opposite limits,
        // 90 and 80. Each camera's pitch is therefore held within symmetric bounds.
        Input.SetAxis("Mouse Y", -1);
        Engine.Frame(200);
        Assert.Equal(90, O("Camera").transform.eulerAngles.x, 1);
        Assert.Equal(80, O("LookRigCamera").transform.eulerAngles.x, 2);
    }

    [Fact]
    public void AttackShake()
    {
        // The Perlin noise component of the virtual camera carries the attack shake.
        var noise = O("VirtualCamera").GetComponent<CinemachineVirtualCamera>().GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
        // Input.Hold(0) holds the first mouse button. While it is down, both fists are hidden and
        // the shake is set to amplitude 1.2 and frequency 2.
        Input.Hold(0);
        Engine.Frame();
        Assert.False(O("LeftFist").activeInHierarchy || O("RightFist").activeInHierarchy);
        Assert.Equal((1.2f, 2f), (noise.m_AmplitudeGain, noise.m_FrequencyGain));

        // Releasing the button shows both fists. The amplitude stays at 1.2 for that frame and is
        // back to 0 after 0.4 s.
        Input.Hold(0, false);
        Engine.Frame();
        Assert.True(O("LeftFist").activeInHierarchy && O("RightFist").activeInHierarchy);
        Assert.Equal(1.2f, noise.m_AmplitudeGain);
        Seconds(0.4f);
        Assert.Equal(0, noise.m_AmplitudeGain);

        // After the player collides with the enemy, holding the button shows the left fist at once
        // and starts no shake.
        O("Player").SendMessage("OnCollisionEnter", new Collision(O("Enemy")));
        Input.Hold(0);
        Engine.Frame();
        Assert.True(O("LeftFist").activeInHierarchy);
        Assert.Equal(0, noise.m_AmplitudeGain);
    }

    [Fact]
    public void EyeLight()
    {
        var eyes = O("Eyes");
        var renderer = eyes.GetComponent<Renderer>();
        var original = renderer.material;
        // eyeHealth reads 90 after two seconds of play, and the EyeBar x scale tracks eyeHealth /
        // 100, here 0.9.
        Seconds(2);
        Assert.Equal(90, EyeManager.eyeHealth, 0);
        Assert.Equal(EyeManager.eyeHealth / 100, O("EyeBar").transform.localScale.x, 4);

        // By about 20 s the light is out. The bar is 0, the scene light is off and the eyes use
        // GlowMat. Lightning at the eyes, the shockwaves and the eyes' sound at volume 0.03 all
        // start.
        Seconds(18.1f);
        var lightning = O("Lightning").GetComponent<ParticleSystem>();
        Assert.Equal(0, O("EyeBar").transform.localScale.x);
        Assert.False(O("SceneLight").activeInHierarchy);
        Assert.Same(eyes.GetComponent<ColorSwitchOnEyeLife>().GlowMat, renderer.material);
        Assert.True(lightning.isPlaying && lightning.transform.position == eyes.transform.position);
        Assert.True(O("Shockwaves").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(eyes.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0.03f, eyes.GetComponent<AudioSource>().volume);
        // Stopped effects are not restarted on later frames while the light stays out, so they
        // start on the change to dark rather than on every dark frame.
        eyes.GetComponent<AudioSource>().Stop();
        Engine.Frame();
        Assert.False(eyes.GetComponent<AudioSource>().isPlaying);
        lightning.Stop();
        Engine.Frame(2);
        Assert.False(lightning.isPlaying);

        // Refilling to 100 restores the scene light and the original material and stops the
        // shockwaves. Dropping back to 0 starts the lightning and the sound again.
        EyeManager.eyeHealth = 100;
        Engine.Frame();
        Assert.True(O("SceneLight").activeInHierarchy);
        Assert.Same(original, renderer.material);
        Assert.False(O("Shockwaves").GetComponent<ParticleSystem>().isPlaying);
        EyeManager.eyeHealth = 0;
        Engine.Frame();
        Assert.True(lightning.isPlaying && eyes.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void Pickup()
    {
        var pickup = O("LightPickup");
        var sound = pickup.GetComponent<AudioSource>();
        // Touching the player fills eyeHealth from 20 to 100 and hides the pickup. Its sound plays
        // only once the object is enabled again.
        EyeManager.eyeHealth = 20;
        pickup.SendMessage("OnTriggerEnter", C("Player"));
        Assert.Equal(100, EyeManager.eyeHealth);
        Assert.False(pickup.activeInHierarchy);
        Assert.False(sound.isPlaying);
        pickup.SetActive(true);
        Assert.True(sound.isPlaying);
    }

    [Fact]
    public void Burst()
    {
        // The spawner releases one enemy on the first frame after the player enters.
        O("EnemySpawner").SendMessage("OnTriggerEnter", C("Player"));
        Engine.Frame();
        Assert.Single(Active<EnemyHealth>());
        // F spends all the light: eyeHealth drops to 0 and the burst plays at the eyes. The enemy
        // is gone and counted as dead, and the eyes' sound plays at volume 0.1.
        Press(KeyCode.F);
        var burst = O("Burst").GetComponent<ParticleSystem>();
        Assert.Equal(0, EyeManager.eyeHealth, 0);
        Assert.True(burst.isPlaying && burst.transform.position == O("Eyes").transform.position);
        Assert.Empty(Active<EnemyController>());
        Assert.Equal(1, EnemyCounter.deadEnemies);
        Assert.Equal(0.1f, O("Eyes").GetComponent<AudioSource>().volume);
        O("Eyes").GetComponent<AudioSource>().Stop();
        Engine.Frame();
        Assert.False(O("Eyes").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void EnemiesCome()
    {
        // Two and a half seconds inside the spawner yield three enemies, placed with z between 16
        // and 18, each heading for the player's position.
        O("EnemySpawner").SendMessage("OnTriggerEnter", C("Player"));
        Seconds(2.5f);
        var enemies = Active<EnemyController>();
        Assert.Equal(3, enemies.Length);
        foreach (var enemy in enemies)
        {
            Assert.InRange(enemy.transform.position.z, 16, 18);
            Assert.True(enemy.GetComponent<NavMeshAgent>().destination == O("Player").transform.position);
        }
        // After the player leaves, no more enemies spawn, but the three already out stay live.
        O("EnemySpawner").SendMessage("OnTriggerExit", C("Player"));
        Seconds(2);
        Assert.Equal(3, Active<EnemyController>().Length);

        // An enemy placed at z 1.5 ends up with yaw 180 within a second, facing -Z.
        enemies[0].transform.position = new Vector3(0, 1, 1.5f);
        Seconds(1);
        Assert.Equal(180, enemies[0].transform.eulerAngles.y, 1);
        // With the player moved far off, the other enemies' destination switches to (0, 1, 0).
        O("Player").transform.position = new Vector3(0, 1, 100);
        Engine.Frame();
        Assert.True(enemies[1].GetComponent<NavMeshAgent>().destination == new Vector3(0, 1, 0));
    }

    [Fact]
    public void EnemiesDie()
    {
        O("EnemySpawner").SendMessage("OnTriggerEnter", C("Player"));
        Engine.Frame();
        var enemy = Active<EnemyHealth>()[0];
        // materials[0] is read once here and then sampled each frame for the hit flash.
        var material = enemy.GetComponent<Renderer>().materials[0];
        // One attack hit takes health from 3 to 2.
        enemy.gameObject.SendMessage("OnTriggerEnter", C("PlayerAttack"));
        Assert.Equal(2, enemy.enemyHealth);
        var flashes = 0;
        // Counts rises of the emission colour to white * 1.5 over 50 frames, sampling before each
        // frame. Two flashes are expected, ending on black.
        for (var (lit, frame) = (false, 0); frame < 50; frame++, Engine.Frame())
        {
            var now = material.GetColor("_EmissionColor") == Color.white * 1.5f;
            flashes += now && !lit ? 1 : 0;
            lit = now;
        }
        Assert.Equal(2, flashes);
        Assert.Equal(Color.black, material.GetColor("_EmissionColor"));

        // A second hit brings health to 1, and a staying attack 0.3 s later brings it to 0. The
        // enemy is then disabled and counted once, and its health reads 3 again.
        enemy.gameObject.SendMessage("OnTriggerEnter", C("PlayerAttack"));
        Seconds(0.3f);
        enemy.gameObject.SendMessage("OnTriggerStay", C("PlayerAttack"));
        Engine.Frame();
        Assert.False(enemy.gameObject.activeInHierarchy);
        Assert.Equal(1, EnemyCounter.deadEnemies);
        Assert.Equal(3, enemy.enemyHealth);
    }

    [Fact]
    public void Boss()
    {
        // One dead enemy is enough for the boss to appear on the next frame, and its first
        // projectile is live a frame later.
        EnemyCounter.deadEnemies = 1;
        Engine.Frame();
        Assert.True(O("Boss").activeInHierarchy);
        Engine.Frame();
        var first = Active<ProjectileScript>()[0].transform;
        // 1.5 s later two projectiles are live. The first moves 10 units along -Z per second, and
        // its rotation matches BossGun's Euler angles.
        Seconds(1.5f);
        Assert.Equal(2, Active<ProjectileScript>().Length);
        var z = first.position.z;
        Seconds(1);
        Assert.Equal(z - 10, first.position.z, 3);
        Assert.True(first.rotation.eulerAngles == O("BossGun").transform.eulerAngles);

        // The first projectile is still live 13.8 s after it was taken and is gone by 14.1 s.
        Seconds(11.3f);
        Assert.True(first.gameObject.activeInHierarchy);
        Seconds(0.3f);
        Assert.False(first.gameObject.activeInHierarchy);
    }

    [Fact]
    public void PlayerDies()
    {
        var player = O("Player");
        // The death position and yaw are set here so that the debris checks can trace them.
        player.transform.position = new Vector3(3, 1, 4);
        player.transform.rotation = Quaternion.Euler(0, 45, 0);
        // Health goes from 3 to 2 on the enemy hit, with an emission flash of white * 1.5. The
        // projectile takes it to 1 and the next enemy hit to 0, which disables the player.
        player.SendMessage("OnCollisionEnter", new Collision(O("Enemy")));
        Assert.Equal(2, playerHealth.health);
        Assert.Equal(Color.white * 1.5f, player.GetComponent<Renderer>().materials[0].GetColor("_EmissionColor"));
        player.SendMessage("OnCollisionEnter", new Collision(O("Projectile")));
        Assert.True(player.activeInHierarchy);
        player.SendMessage("OnCollisionEnter", new Collision(O("Enemy")));
        Assert.Equal(0, playerHealth.health);
        Assert.False(player.activeInHierarchy);

        // Exactly one debris piece goes live at the death spot, with yaw 45 and an upward
        // velocity. Disabling it puts it back at the origin with zero velocity.
        var piece = Assert.Single(Active<explosionOnEnable>()).transform;
        Assert.True(piece.position == new Vector3(3, 1, 4));
        Assert.Equal(45, piece.eulerAngles.y, 3);
        Assert.True(piece.GetComponent<Rigidbody>().velocity.y > 0);
        piece.gameObject.SetActive(false);
        Assert.True(piece.position == Vector3.zero && piece.GetComponent<Rigidbody>().velocity == Vector3.zero);
    }

    [Fact]
    public void Checkpoint()
    {
        var effect = O("Checkpoint").GetComponent<ParticleSystem>();
        // Entering moves SpawnPoint onto the checkpoint and plays its effect. Entering again does
        // not replay it.
        O("Checkpoint").SendMessage("OnTriggerEnter", C("Player"));
        Assert.True(O("SpawnPoint").transform.position == O("Checkpoint").transform.position);
        Assert.True(effect.isPlaying);
        effect.Stop();
        O("Checkpoint").SendMessage("OnTriggerEnter", C("Player"));
        Assert.False(effect.isPlaying);
    }

    [Fact]
    public void PauseAndWin()
    {
        // Escape toggles the pause: first timeScale 0 with PauseMenu shown, then 1 with it hidden.
        Press(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.True(O("PauseMenu").activeInHierarchy);
        Press(KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
        Assert.False(O("PauseMenu").activeInHierarchy);
        Press(KeyCode.Escape);
        // SetTIme resumes from the pause the same way a second Escape does.
        O("Menu").GetComponent<menuManager>().SetTIme();
        Engine.Frame();
        Assert.Equal(1, Time.timeScale);
        Assert.False(O("PauseMenu").activeInHierarchy);

        // Disabling the boss after it has been active shows WinningText and stops time. Escape
        // then still opens PauseMenu and leaves timeScale at 0.
        O("Boss").SetActive(true);
        Engine.Frame();
        O("Boss").SetActive(false);
        Engine.Frame();
        Assert.True(O("WinningText").activeInHierarchy);
        Assert.Equal(0, Time.timeScale);
        Press(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.True(O("PauseMenu").activeInHierarchy);
    }

    [Fact]
    public void Menus()
    {
        // Scene 0 holds the menu, whose controls, menu and instructions views switch which images
        // and buttons are active.
        SceneManager.LoadScene(0);
        var controls = O("Menu").GetComponent<ControlsMenu>();
        var menu = O("Menu").GetComponent<menuManager>();
        controls.displayControls();
        Assert.True(O("ControlsImage").activeInHierarchy && O("BackButton").activeInHierarchy);
        Assert.False(O("PlayButton").activeInHierarchy);
        controls.displayMenu();
        Assert.True(O("PlayButton").activeInHierarchy);
        Assert.False(O("ControlsImage").activeInHierarchy || O("BackButton").activeInHierarchy);
        controls.displayInstructions();
        Assert.True(O("InstructionsPage1").activeInHierarchy && O("InstructionsPage2").activeInHierarchy && O("BackButton").activeInHierarchy);

        // FadeOut and FadeToTitle set flags on the Fader animator. NextScene has scene 1 loaded by
        // the next frame, while TitleScreen loads scene 0 at once.
        menu.FadeOut();
        menu.FadeToTitle();
        Assert.True(O("Fader").GetComponent<Animator>().GetBool("FadeOut") && O("Fader").GetComponent<Animator>().GetBool("ToTitle"));
        menu.NextScene();
        Engine.Frame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(O("Player").activeInHierarchy);
        O("Menu").GetComponent<menuManager>().TitleScreen();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void Music()
    {
        // Dark and main music swap volumes 0 and 0.2 within two frames of the light going out, and
        // swap back when it returns.
        var music = O("Music").GetComponent<InGameMusicPlayer>();
        Assert.Equal((0f, 0.2f), (music.darkMusic.volume, music.mainMusic.volume));
        EyeManager.eyeHealth = 0;
        Engine.Frame(2);
        Assert.Equal((0.2f, 0f), (music.darkMusic.volume, music.mainMusic.volume));
        EyeManager.eyeHealth = 100;
        Engine.Frame(2);
        Assert.Equal((0f, 0.2f), (music.darkMusic.volume, music.mainMusic.volume));
    }

    [Fact]
    public void ToggleSounds()
    {
        // While paused, the light going out does not start LightsOutSound. Resuming starts it with
        // a pitch between 0.8 and 1.2.
        var mixer = O("LightsOutSound").GetComponent<NonArrMixer>();
        var sound = mixer.GetComponent<AudioSource>();
        Press(KeyCode.Escape);
        EyeManager.eyeHealth = 0;
        Engine.Frame();
        Assert.False(O("SceneLight").activeInHierarchy);
        Assert.False(sound.isPlaying);
        Press(KeyCode.Escape);
        Assert.True(sound.isPlaying);
        Assert.InRange(sound.pitch, 0.8f, 1.2f);
        // A stopped sound stays stopped, and the next change from light to dark starts it again.
        sound.Stop();
        Engine.Frame();
        Assert.False(sound.isPlaying);
        EyeManager.eyeHealth = 100;
        Engine.Frame(2);
        EyeManager.eyeHealth = 0;
        Engine.Frame(2);
        Assert.True(sound.isPlaying);
        // After killSoundOnDisable is set, the next frame finds the sound stopped.
        mixer.killSoundOnDisable = true;
        Engine.Frame();
        Assert.False(sound.isPlaying);

        // With playSoundOnEnable set, the sound also plays when the light comes back, and again
        // after a further dark and light cycle.
        mixer.playSoundOnEnable = true;
        Engine.Frame();
        EyeManager.eyeHealth = 100;
        Engine.Frame(2);
        Assert.True(sound.isPlaying);
        sound.Stop();
        Engine.Frame(2);
        Assert.False(sound.isPlaying);
        EyeManager.eyeHealth = 0;
        Engine.Frame(2);
        EyeManager.eyeHealth = 100;
        Engine.Frame(2);
        Assert.True(sound.isPlaying);
    }

    [Fact]
    public void MovingPlatform()
    {
        var platform = O("Platform").transform;
        // Both bounds start at 10 and track the platform's x over 400 frames. The exact float
        // comparison requires the swing to reach 8 and 12 and go no further.
        float low = 10, high = 10;
        for (var i = 0; i < 400; i++)
        {
            Engine.Frame();
            low = Math.Min(low, platform.position.x);
            high = Math.Max(high, platform.position.x);
        }
        Assert.Equal((8f, 12f), (low, high));
    }
}
