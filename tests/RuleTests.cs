/*
 * Checks the game's boundary rules on the same level set-up: a light threshold, a damage timer,
 * one-time triggers, pool limits and contacts from an unrelated collider. Several tests start from
 * SpawnOne, which lets a single enemy out. Each test then pushes one value to its edge and asserts
 * that nothing beyond the rule happens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RuleTests : LevelTest
{
    /// <summary>
    /// Entering and leaving the spawner around a single frame releases one enemy, which is
    /// returned, and stops further spawns.
    /// </summary>
    static EnemyHealth SpawnOne()
    {
        O("EnemySpawner").SendMessage("OnTriggerEnter", C("Player"));
        Engine.Frame();
        O("EnemySpawner").SendMessage("OnTriggerExit", C("Player"));
        return Active<EnemyHealth>()[0];
    }

    [Fact]
    public void BurstNeedsMoreThanHalfTheLight()
    {
        var enemy = SpawnOne();
        Press(KeyCode.Escape); // paused, so the light stays at exactly half
        // With eyeHealth at exactly 50, F changes nothing: no light is spent, no burst plays, and
        // the enemy stays live at full health.
        EyeManager.eyeHealth = 50;
        Press(KeyCode.F);
        Assert.Equal(50, EyeManager.eyeHealth);
        Assert.False(O("Burst").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(enemy.gameObject.activeInHierarchy);
        Assert.Equal(3, enemy.enemyHealth);
    }

    [Fact]
    public void EnemyHitAgainWithinDmgTimerLosesNoMore()
    {
        var enemy = SpawnOne();
        enemy.gameObject.SendMessage("OnTriggerEnter", C("PlayerAttack"));
        // Hits 0.1 s apart count once, while a hit 0.22 s after the first counts again. The damage
        // timer therefore lies between those spans, give or take a frame.
        Seconds(0.1f);
        enemy.gameObject.SendMessage("OnTriggerEnter", C("PlayerAttack"));
        Assert.Equal(2, enemy.enemyHealth);
        Seconds(0.12f);
        enemy.gameObject.SendMessage("OnTriggerEnter", C("PlayerAttack"));
        Assert.Equal(1, enemy.enemyHealth);
    }

    [Fact]
    public void KillIsCountedOnlyAtZeroHealthAndHealthComesBack()
    {
        var enemy = SpawnOne();
        enemy.gameObject.SendMessage("OnTriggerEnter", C("PlayerAttack"));
        // Disabling an enemy that still has health counts no kill, resets its health to 3 and
        // leaves the boss off.
        enemy.gameObject.SetActive(false);
        Assert.Equal(0, EnemyCounter.deadEnemies);
        Assert.Equal(3, enemy.enemyHealth);
        Assert.False(O("Boss").activeInHierarchy);
    }

    [Fact]
    public void BossIsActivatedOnceOnly()
    {
        EnemyCounter.deadEnemies = 1;
        Engine.Frame();
        // The boss is switched off by hand after its first activation, and raising the count again
        // must not bring it back.
        O("Boss").SetActive(false);
        EnemyCounter.deadEnemies = 2;
        Engine.Frame(2);
        Assert.False(O("Boss").activeInHierarchy);
    }

    [Fact]
    public void FullPoolsSpawnAndFireNothing()
    {
        O("EnemySpawner").SendMessage("OnTriggerEnter", C("Player"));
        Seconds(7);
        // After 7 s only 5 enemies are live. A boss pool of 2, set before the boss is enabled,
        // allows only two live projectiles after 4 s.
        Assert.Equal(5, Active<EnemyController>().Length);

        O("Boss").GetComponent<BossShootScript>().size = 2;
        O("Boss").SetActive(true);
        Seconds(4);
        Assert.Equal(2, Active<ProjectileScript>().Length);
    }

    [Fact]
    public void DebrisPiecesAreReusedInTurn()
    {
        var player = O("Player");
        // Three deaths at x = 1, 2 and 3 leave two live pieces, at x 3 and 2. The piece from the
        // first death was therefore taken again for the third.
        for (var death = 1; death <= 3; death++)
        {
            player.transform.position = new Vector3(death, 0, 0);
            player.SetActive(false);
            player.SetActive(true);
        }
        var pieces = Active<explosionOnEnable>();
        Assert.Equal(2, pieces.Length);
        Assert.True(pieces[0].transform.position == new Vector3(3, 0, 0));
        Assert.True(pieces[1].transform.position == new Vector3(2, 0, 0));
    }

    [Fact]
    public void SecondMusicPlayerHandsOnItsLightsAndIsDestroyed()
    {
        // Loading scene 1 again adds a second music player, which is destroyed after a frame. The
        // first stays Instance and still raises its dark music to maxVolume when the light goes
        // out.
        var first = O("Music").GetComponent<InGameMusicPlayer>();
        SceneManager.LoadScene(1);
        var second = O("Music").GetComponent<InGameMusicPlayer>();
        Engine.Frame();
        Assert.True(second == null);
        Assert.Same(first, InGameMusicPlayer.Instance);
        EyeManager.eyeHealth = 0;
        Engine.Frame(2);
        Assert.Equal(first.maxVolume, first.darkMusic.volume);
    }

    [Fact]
    public void ContactsWithoutTheExpectedTagChangeNothing()
    {
        // Contacts from the Ground collider are expected to change nothing. After 1.5 s the light
        // has only drained, the pickup and SpawnPoint stay put, no further enemy arrives and no
        // health is lost.
        var enemy = SpawnOne();
        EyeManager.eyeHealth = 20;
        foreach (var target in new[] { O("LightPickup"), O("Checkpoint"), O("EnemySpawner"), enemy.gameObject })
            target.SendMessage("OnTriggerEnter", C("Ground"));
        O("Player").SendMessage("OnCollisionEnter", new Collision(O("Ground")));
        Seconds(1.5f);
        Assert.True(EyeManager.eyeHealth < 20 && O("LightPickup").activeInHierarchy);
        Assert.True(O("SpawnPoint").transform.position == new Vector3(0, 1, 0));
        Assert.Single(Active<EnemyController>());
        Assert.Equal(3, enemy.enemyHealth);
        Assert.Equal(3, playerHealth.health);
    }
}
