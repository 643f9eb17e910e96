/*
 * Drives the Map_1 scene's health, medicine pickup, pause menu, gun button and turret, and reads
 * the results from UI text, active flags and log output. Map stores the level in PlayerPrefs
 * before it builds the scene. Time moves only through Run, which steps whole 1/30-second frames,
 * so each duration below is a frame count.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerHealthTests : SceneTest
{
    private readonly Scenes.Map map;

    public PlayerHealthTests()
    {
        map = Map(1);
    }

    [Fact]
    public void AHitLowersHealthAndShowsBloodInTurn()
    {
        map.health.Damage(10);
        Assert.Equal("90", map.health.HealthText.text);
        // Run rounds 1.4 s to 42 frames, so the splash must be up by then, gone 6 frames later,
        // and the blood screen must last 15 frames more.
        Run(1.4f);
        Assert.True(map.health.bloodSplash.activeSelf);
        Run(0.2f);
        Assert.False(map.health.bloodSplash.activeSelf);
        Assert.True(map.health.bloodScreen.activeSelf);
        Run(0.5f);
        Assert.False(map.health.bloodScreen.activeSelf);
    }

    [Fact]
    public void NoHitCountsWhileProne()
    {
        // Set before Damage so the hit is ignored: the text stays at the starting 100 and no
        // splash appears.
        map.health.NotHitWhenProne = true;
        map.health.Damage(10);
        Assert.Equal("100", map.health.HealthText.text);
        Assert.False(map.health.bloodSplash.activeSelf);
    }

    [Fact]
    public void HealthAtZeroLosesTheWave()
    {
        // Preset to true so the later assertion can see the loss clear it.
        WaveManager.isWaveComplete = true;
        // 99 leaves 1 point and the controls stay; only reaching 0 hides them.
        map.health.Damage(99);
        Assert.True(map.health.controls.activeSelf);
        map.health.Damage(1);
        Assert.False(map.health.controls.activeSelf);
        Assert.Equal("0", map.health.HealthText.text);
        // 33 frames are enough for the loss to reach the end screen.
        Run(1.1f);
        Assert.False(WaveManager.isWaveComplete);
        Assert.Equal("Failed", map.end.levelStatus.text);
    }
}

public class MedicineTests : SceneTest
{
    [Fact]
    public void ThePickupHealsPlaysAndGoes()
    {
        Scenes.Map map = Map(1);
        // Health goes from 100 to 50; the 90 after the later 10-point hit shows the pickup brought
        // it back to 100.
        map.health.Damage(50);
        map.waves.player.transform.position = map.medicine.transform.position;
        Run(Frame);
        Assert.True(map.medicine.GetComponent<AudioSource>().isPlaying);
        map.health.Damage(10);
        Assert.Equal("90", map.health.HealthText.text);
        Run(0.4f);
        // A destroyed object converts to false, so this shows the pickup still exists after 12
        // frames and is gone after 3 more.
        Assert.True(map.medicine);
        Run(0.1f);
        Assert.False(map.medicine);
    }

    [Fact]
    public void NoSoundWhenSoundIsOff()
    {
        // A Sound value of 1 mutes the pickup, and it must be stored before Map builds the scene.
        PlayerPrefs.SetInt("Sound", 1);
        Scenes.Map map = Map(1);
        map.waves.player.transform.position = map.medicine.transform.position;
        Run(Frame);
        Assert.False(map.medicine.GetComponent<AudioSource>().isPlaying);
    }
}

public class PauseMenuTests : SceneTest
{
    private readonly PauseMenuController pause;

    public PauseMenuTests()
    {
        pause = Map(1).pause;
    }

    /// <summary>
    /// The objects the open menu hides and Resume shows again.
    /// </summary>
    private GameObject[] Hidden => new[] { pause.pauseBtn, pause.controls, pause.lights, pause.player };

    [Fact]
    public void EnablingOpensTheMenuAndResumeClosesIt()
    {
        pause.enabled = true;
        Assert.True(pause.pauseMenu.activeSelf);
        Assert.All(Hidden, go => Assert.False(go.activeSelf));
        Time.timeScale = 0;
        pause.Resume();
        Assert.False(pause.pauseMenu.activeSelf);
        Assert.All(Hidden, go => Assert.True(go.activeSelf));
        Assert.False(pause.enabled);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void MenuAndRestartLoadAtNormalSpeed()
    {
        Time.timeScale = 0;
        GameStarter.showStory = true;
        pause.GoToMenu();
        Assert.Equal(1, Time.timeScale);
        Assert.False(GameStarter.showStory);
        Assert.True(pause.loading.activeSelf);
        // Restart reloads Map_1, the one scene name used for every level.
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        pause.Restart();
        Assert.Equal("Map_1", Application.loadedLevelName);
    }
}

public class GunButtonTests : SceneTest
{
    /// <summary>
    /// Taps the gun button the given number of times and returns the name of the menu item shown
    /// after each tap. Single fails unless exactly one item's object is active, and the button's
    /// pressed sprite must be that item's sprite.
    /// </summary>
    private static string[] Tap(Scenes.Map map, int times)
    {
        return Enumerable.Range(0, times).Select(_ =>
        {
            map.gunButton.ItemTouchCall(0);
            GameObject item = map.hud.itemMenuGos.Single(i => i.GetComponent<MenuItemHolder>().go.activeSelf);
            Assert.Same(item.GetComponent<UnityEngine.UI.Image>().sprite, map.gunButton.GetComponent<UnityEngine.UI.Button>().spriteState.pressedSprite);
            return item.name;
        }).ToArray();
    }

    [Fact]
    public void WaveOneHasOneGun()
    {
        Assert.Equal(new[] { "Item1", "Item1" }, Tap(Map(1), 2));
    }

    [Fact]
    public void WaveTwoCyclesTwoGunsAndMirrorsTheAmmo()
    {
        Scenes.Map map = Map(2);
        // The third tap wraps back to Item1, so the cycle is as long as the number of guns in the
        // wave.
        Assert.Equal(new[] { "Item1", "Item2", "Item1" }, Tap(map, 3));
        // Within one frame the button copies the HUD's clip text, and 120 is the maximum it shows.
        map.hud.currentClipAmmoText.text = "7";
        Run(Frame);
        Assert.Equal(("7", "120"), (map.gunButton.CurrAmmo.text, map.gunButton.MaxAmmo.text));
    }
}

public class TurretTests : SceneTest
{
    private readonly Scenes.Map map;

    public TurretTests()
    {
        map = Map(1);
    }

    // 1 when the turret faces the player.
    private float Facing()
    {
        // Compares rotations by the absolute dot product of the two quaternions: equal rotations
        // give 1, the absolute value treats q and -q (the same rotation) alike, and smaller values
        // mean a wider angle.
        Quaternion to = Quaternion.LookRotation(map.waves.player.transform.position - map.turret.transform.position);
        Quaternion at = map.turret.transform.rotation;
        return Math.Abs(at.x * to.x + at.y * to.y + at.z * to.z + at.w * to.w);
    }

    [Fact]
    public void ItTurnsTowardThePlayerWithinRange()
    {
        map.waves.player.transform.position = new Vector3(6, 0, 10);
        // Clears earlier output so only log lines from these frames count.
        log.GetStringBuilder().Clear();
        float before = Facing();
        Run(Frame);
        Assert.True(Facing() > before);
        before = Facing();
        Run(Frame);
        Assert.True(Facing() > before);
        Assert.Contains("Active Hit", log.ToString());
    }

    [Fact]
    public void AnObjectOnLayerEightBetweenStopsTheRay()
    {
        // The wall has radius 2 around z 12 on layer 8, and the player stands at z 8; over 6
        // frames no hit may be logged.
        GameObject wall = new GameObject("Wall");
        wall.layer = 8;
        wall.AddComponent<Collider>().radius = 2;
        wall.transform.position = new Vector3(0, 0, 12);
        map.waves.player.transform.position = new Vector3(0, 0, 8);
        log.GetStringBuilder().Clear();
        Run(0.2f);
        Assert.DoesNotContain("Active Hit", log.ToString());
    }

    [Fact]
    public void OutsideRangeItDoesNotTurn()
    {
        // The player stays where the scene put it, out of range, so 15 frames leave the rotation
        // untouched.
        Run(0.5f);
        Assert.Equal(Quaternion.identity, map.turret.transform.rotation);
    }
}
