/*
 * Runs the game's features under xUnit, and each test starts on a fresh level 1 opened by the
 * constructor, since xUnit makes a new instance per test. The theory opens the level a feature
 * needs and compares the feature's returned line with the expected text. The facts cover edge
 * cases through the same Scenes calls. Parallel runs are turned off because every test shares the
 * static object list, Host timers and Application state.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    Player player;
    Rigidbody2D rig;

    public GameTests()
    {
        Scenes.Open(1);
        player = Scenes.Find<Player>("Player");
        rig = player.GetComponent<Rigidbody2D>();
    }

    [Theory]
    [InlineData(0, "Menu", "Menu: level 1 loaded")]
    [InlineData(1, "Walk", "Walk: D 5, A -5")]
    [InlineData(1, "Jump", "Jump: 7 up, Jump")]
    [InlineData(1, "Coins", "Coins: spun 1, Coin, text 1, player 1, left False")]
    [InlineData(1, "Hazard", "Hazard: SpikesHit, health 4, Damage")]
    [InlineData(1, "Hearts", "Hearts: Hearts5 for health 5")]
    [InlineData(1, "EnergyDrink", "Energy drink: health 6, left False")]
    [InlineData(1, "Checkpoint", "Checkpoint: respawn 9 1, bar 0.166 True, 3 s later False")]
    [InlineData(1, "Fall", "Fall: at -0.3 -4.582, Spawn")]
    [InlineData(1, "Jetpack", "Jetpack: left False, PlayerJetpack; C: gravity 0, 0.30 up, Jetpack; no C: gravity 1, Player")]
    [InlineData(1, "BouncyGround", "Bouncy ground: Bounce")]
    [InlineData(1, "MovingPlatform", "Moving platform: turns at 24.95 21.05, -0.20 as the player steps off")]
    [InlineData(1, "FallingPlatform", "Falling platform: kinematic True, 0.7 s later False")]
    [InlineData(1, "Camera", "Camera: 1.00 above the player")]
    [InlineData(2, "EndScreen", "End screen: quit True")]
    public void FeaturePlaysThrough(int level, string feature, string result)
    {
        Scenes.Open(level);
        // Open(level) replaces the constructor's scene, so Menu starts at level 0 and EndScreen at
        // level 2.
        Assert.Equal(result, typeof(Features).GetMethod(feature).Invoke(null, null));
    }

    [Fact]
    public void PlayMusicSetsVolumeAndPitch()
    {
        var source = Scenes.Find<AudioSource>("AudioManager");
        // Zeroed first so the check shows PlayMusic setting the volume back to 1.
        source.volume = 0;
        AudioManager.Instance.PlayMusic(player.Backpack);
        Assert.True(source.isPlaying && source.volume == 1 && source.clip == player.Backpack);
        Assert.InRange(source.pitch, 0.8f, 1.2f);
    }

    [Fact]
    public void NoJumpOrFlightWithoutGroundOrJetpack()
    {
        // At (50, 5) the ground check overlaps nothing and no jetpack is worn; gravity never
        // changes velocity here, so y stays 0 only if neither key acted.
        Scenes.PlayAt(50, 5, KeyCode.Space);
        Scenes.Play(1, KeyCode.C);
        Assert.Equal(0, rig.velocity.y);
    }

    [Fact]
    public void BackpackCheckEndsTheFlight()
    {
        Scenes.PlayAt(33, 0);
        Scenes.PlayAt(36, 0, KeyCode.C);
        Assert.Equal(1, rig.gravityScale);
    }

    [Fact]
    public void FallZoneDestroysWhatIsNotThePlayer()
    {
        // Placed inside the FallZone collider, which is 200 by 1 at y -20.
        GameObject.Find("FallingPlatform").transform.position = new Vector3(5, -20, 0);
        Scenes.Play(1);
        Assert.Null(GameObject.Find("FallingPlatform"));
    }

    [Fact]
    public void LastCheckPointKeepsTheRespawnAndTheCoins()
    {
        // A coin is collected first, so the expected count is 1.
        Scenes.PlayAt(3, 0);
        Assert.Equal("Finish: level 2, player kept with 1 coins, 1 in GameManager", Features.Finish());
        Assert.Equal(new Vector2(-0.3f, -4.582f), GameManager.Instance.SpawnPointPosition);
    }

    [Fact]
    public void HealthBeyondTheHeartsIsCaughtAndLogged()
    {
        var log = new StringWriter();
        Console.SetError(log);
        // print writes to the standard error captured above; the HUD has sprites only from Hearts0
        // to Hearts5.
        GameManager.Instance.playerHealth = 6;
        Scenes.Play(1);
        Assert.Contains("Heart:5:Max", log.ToString());
    }
}
