/*
 * Plays waves to their end in the Map_1 scene: won by destroying every enemy, lost on an objective
 * report or when the timer runs out, and then works the end screen's buttons. Results come from
 * the static WaveManager.isWaveComplete, the progress and cash in PlayerPrefs, and the end
 * controller's texts. isWaveComplete is first set opposite to the expected result so the change
 * can be seen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WonWaveTests : SceneTest
{
    [Fact]
    public void TheLastEnemyDestroyedWinsTheWave()
    {
        WaveManager.isWaveComplete = false;
        PlayerPrefs.SetInt("LevelsAvailable", 1);
        PlayerPrefs.SetInt("Cash", 100);
        Scenes.Map map = Map(2);
        WaveManager waves = map.waves;
        // Level 2 uses index 1 of the position, rotation and wave arrays, and only that wave is
        // active.
        Assert.Equal(waves.PlayerPosition[1], waves.player.transform.localPosition);
        Assert.Equal(waves.PlayerRotation[1], waves.player.transform.localEulerAngles);
        Assert.Equal(new[] { false, true }, waves.Waves.Select(wave => wave.activeSelf));
        Object.Destroy(waves.Waves[1].transform.Cast<Transform>().First().gameObject);
        Run(Frame);
        // Two enemies in all, one left after one is destroyed; the cash text shows the stored 100.
        Assert.Equal(("2", "1", "100"), (waves.TotalEnemies.text, waves.CurrentEnemies.text, waves.CashObj.text));

        map.health.bloodScreen.SetActive(true);
        KillAll(waves, 2);
        // 42 frames after the last death the wave is not yet won; by 48 it is.
        Run(1.4f);
        Assert.False(WaveManager.isWaveComplete);
        Run(0.2f);
        Assert.True(WaveManager.isWaveComplete);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelsAvailable"));
        // Winning hides the wave, player, pause button, blood screen and weapon controls, and
        // leaves EventSystem as the only active child of controls.
        Assert.Equal(new[] { false, false, false, false, false }, new[] { waves.Waves[1], waves.player, waves.pauseBtn, map.health.bloodScreen, waves.weaponSelectControl }.Select(go => go.activeSelf));
        Assert.Equal(new[] { "EventSystem" }, waves.controls.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
        Assert.Contains("Show Ad mob Interstitial", log.ToString());
        Run(0.5f);
        // The end panel slides in: its x is not yet 0 after 15 frames and reaches 0 three frames
        // later.
        Assert.NotEqual(0f, waves.WaveEndPanel.anchoredPosition3D.x);
        Run(0.1f);
        Assert.Equal(0f, waves.WaveEndPanel.anchoredPosition3D.x);

        Assert.Equal(("Completed", "Level # 2", "Bounty Earned: 800"), (map.end.levelStatus.text, map.end.WaveNumber.text, map.end.WaveMessageTxt.text));
        // The 800 bounty is added to the stored 100.
        Assert.Equal(900, PlayerPrefs.GetInt("Cash"));
        Assert.True(map.end.btn_next.activeSelf);
    }

    [Fact]
    public void ReplayingALowerLevelUnlocksNothing()
    {
        PlayerPrefs.SetInt("LevelsAvailable", 3);
        Scenes.Map map = Map(1);
        KillAll(map.waves, 1);
        // Winning level 1 with three levels open leaves the count at 3, while winning level 2 with
        // one level open raised it to 2.
        Run(2f);
        Assert.True(WaveManager.isWaveComplete);
        Assert.Equal(3, PlayerPrefs.GetInt("LevelsAvailable"));
    }
}

public class ObjectiveWaveTests : SceneTest
{
    [Fact]
    public void OnlyTheFirstOutsideCallEndsIt()
    {
        WaveManager.isWaveComplete = true;
        Scenes.Map map = Map(1);
        // With the wave objective based, killing every enemy neither hides the player nor opens
        // the end screen within 90 frames.
        map.waves.isObjectiveBased[0] = true;
        KillAll(map.waves, 1);
        Run(3f);
        Assert.True(map.waves.player.activeSelf);
        Assert.False(map.end.enabled);

        map.waves.CallActionToPerformFromOutside(false);
        Run(1.1f);
        Assert.False(WaveManager.isWaveComplete);
        // A later call with true does not turn the loss into a win, and LevelsAvailable stays at
        // its unset 0.
        map.waves.CallActionToPerformFromOutside(true);
        Run(1.1f);
        Assert.False(WaveManager.isWaveComplete);
        Assert.Equal(0, PlayerPrefs.GetInt("LevelsAvailable"));
        Assert.Equal("Failed", map.end.levelStatus.text);
    }
}

public class WaveTimeTests : SceneTest
{
    [Fact]
    public void TheWaveIsLostWhenItsTimeRunsOut()
    {
        WaveManager.isWaveComplete = true;
        PlayerPrefs.SetInt("LevelsAvailable", 1);
        Scenes.Map map = Map(2);
        // The timer shows whole seconds in two digits, counting down from 10.
        Assert.Equal("10", map.waves.TimeObj.text);
        Run(4f);
        Assert.Equal("06", map.waves.TimeObj.text);
        Run(6f);
        Assert.Equal("00", map.waves.TimeObj.text);
        // Once the timer reads 00 the wave is lost within 33 frames, pays no bounty and shows Quit
        // instead of Next.
        Run(1.1f);
        Assert.False(WaveManager.isWaveComplete);
        Assert.Equal(("Failed", "Bounty Earned: 0"), (map.end.levelStatus.text, map.end.WaveMessageTxt.text));
        Assert.True(map.end.btn_quit.activeSelf);
        Assert.False(map.end.btn_next.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelsAvailable"));
    }
}

public class EndScreenButtonTests : SceneTest
{
    private static WaveEndController EndScreen(int level)
    {
        WaveEndController end = Map(level).end;
        // Enables the end controller directly and runs one frame, as when the end screen opens.
        end.enabled = true;
        Run(Frame);
        return end;
    }

    [Fact]
    public void NextBelowTheLastWaveLoadsTheNextLevel()
    {
        EndScreen(1).Next();
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal("Map_1", Application.loadedLevelName);
    }

    [Fact]
    public void NextOnTheLastWaveGoesToTheMenu()
    {
        // Level 2 is the last of the two waves, so Next goes to the menu and leaves CurrentLevel
        // at 2.
        EndScreen(2).Next();
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal("LevelSelect", Application.loadedLevelName);
    }

    [Fact]
    public void RestartMenuQuitAndUnlock()
    {
        WaveEndController end = EndScreen(2);
        // Unlocks the map numbered one above the current level.
        end.UnlockNextMap();
        Assert.Equal(1, PlayerPrefs.GetInt("Map_3_Available"));
        end.Restart();
        Assert.Equal("Map_1", Application.loadedLevelName);
        GameStarter.showStory = true;
        end.GoToMenu();
        Assert.False(GameStarter.showStory);
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        end.Quit();
        Assert.True(Application.quitRequested);
    }
}
