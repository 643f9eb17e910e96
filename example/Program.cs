/*
 * Plays the game through without Unity. It clears saved values, loads and builds the menu scene,
 * then builds the map twice, calling the game's own methods where a player or an enemy would act
 * and moving time on with Run between them. Run breaks seconds into fixed 1/30-second frames of
 * SceneManager.RunFrame, so behaviours get Start, Update, triggers and coroutines in the engine's
 * order. After each step, Show prints what changed, and ShowMap adds the map's HUD, visible
 * objects and end screen. A Run follows each build because a behaviour's Start comes only with the
 * next frame.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does Unity's part. It builds each scene's objects, runs the frames and presses the
/// buttons a player would press, and does what an enemy would do with the game's own calls.
/// </summary>
public static class Program
{
    /// <summary>
    /// Length of one frame; Run rounds seconds to whole frames of it.
    /// </summary>
    private const float Frame = 1f / 30f;

    public static void Main()
    {
        // Starts from empty saved values, so each GetInt printed below reads 0 until the game
        // stores that key.
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("LevelSelect");
        Scenes.Menu menu = Scenes.BuildMenu();
        // Three frames, since 0.1 / (1/30) rounds to 3; the first gives the menu's behaviours
        // OnEnable and Start, because the scene was still being built.
        Run(0.1f);
        Show("the menu", $"{menu.shop.Cash.text}");
        menu.starter.SelectLevel(1);
        // SelectLevel in GameStarter sets ShowWeapon true and ShowLevelsFromLeft false on the two
        // panels' Animators, and Animator reads those values back.
        Show("level 1 chosen", $"weapon panel shown: {Animator("WeaponSelect", "ShowWeapon")}, level panel shown: {Animator("LevelSelect", "ShowLevelsFromLeft")}");
        menu.shop.SelectedWeapon(4);
        Show("weapon 4 tried", $"message: {menu.shop.Message.text}, {menu.shop.Cash.text}");
        menu.shop.SelectedWeapon(2);
        // Weapons[1] is Weapon2; FindChild looks only at its direct children, which is where
        // Scenes put the Buy object.
        Show("weapon 2 bought", $"message: {menu.shop.Message.text}, {menu.shop.Cash.text}, its Buy shown: {menu.shop.Weapons[1].transform.FindChild("Buy").gameObject.activeSelf}");
        menu.shop.SelectedWeapon(2);
        Show("weapon 2 pressed again", $"loading shown: {menu.shop.loading.activeSelf}");

        Scenes.Map map = Scenes.BuildMap();
        Run(0.1f);
        ShowMap("Map_1, level 1", map);
        // This is 12 units from the turret at (0, 0, 20), whose Range is 15.
        map.waves.player.transform.position = new Vector3(0, 0, 8);
        Run(0.1f);
        Show("the player walks within the turret's range", $"turret rotation y: {map.turret.transform.rotation.y:0.00}");
        map.health.Damage(10);
        Show("an enemy hits the player", $"health: {map.health.HealthText.text}, blood splash shown: {map.health.bloodSplash.activeSelf}");
        // At the pickup's own position, the two 0.5-radius colliders overlap, so the next frame
        // sends OnTriggerEnter to the pickup's behaviours.
        map.waves.player.transform.position = map.medicine.transform.position;
        Run(0.1f);
        Show("the player walks into the pickup", $"sound playing: {map.medicine.GetComponent<AudioSource>().isPlaying}");
        Run(1f);
        // The cast uses Object's bool conversion, which is false once the pickup is destroyed.
        Show("a second later", $"pickup still there: {(bool)map.medicine}, blood splash shown: {map.health.bloodSplash.activeSelf}");
        map.gunButton.ItemTouchCall(0);
        Run(0.1f);
        ShowMap("the gun button tapped", map);
        // The controller was built disabled; enabling it in a running scene calls its OnEnable at
        // once.
        map.pause.enabled = true;
        ShowMap("paused", map);
        map.pause.Resume();
        ShowMap("resumed", map);
        // Transform enumerates a copy of its children, so destroying each enemy inside the loop
        // does not disturb the iteration.
        foreach (Transform enemy in map.waves.Waves[0].transform)
        {
            UnityEngine.Object.Destroy(enemy.gameObject);
        }
        Run(3f);
        ShowMap("the enemies died", map);
        map.end.Next();
        Show("Next pressed", "");

        map = Scenes.BuildMap();
        Run(0.1f);
        ShowMap("Map_1, level 2", map);
        map.gunButton.ItemTouchCall(0);
        Run(0.1f);
        ShowMap("the gun button tapped", map);
        map.gunButton.ItemTouchCall(0);
        Run(0.1f);
        ShowMap("the gun button tapped again", map);
        // 360 frames, more than the 10 that Scenes puts second in WaveTimes.
        Run(12f);
        ShowMap("the wave time ran out", map);
        map.end.GoToMenu();
        Show("the menu button pressed", "");
    }

    private static void Run(float seconds)
    {
        // Whole frames: 0.1 s gives 3, 1 s gives 30, 3 s gives 90 and 12 s gives 360.
        for (int frame = 0; frame < Math.Round(seconds / Frame); frame++)
        {
            SceneManager.RunFrame(Frame);
        }
    }

    private static bool Animator(string name, string parameter)
    {
        // Find skips inactive objects, so a hidden or missing panel gives null and the
        // GetComponent call then throws.
        return GameObject.Find(name).GetComponent<Animator>().GetBool(parameter);
    }

    private static void Show(string step, string seen)
    {
        Console.WriteLine($"== {step}: {seen}");
        // A key that was never stored prints 0.
        Console.WriteLine($"   level loaded: {Application.loadedLevelName}, saved cash: {PlayerPrefs.GetInt("Cash")}, CurrentLevel: {PlayerPrefs.GetInt("CurrentLevel")}, LevelsAvailable: {PlayerPrefs.GetInt("LevelsAvailable")}");
    }

    private static void ShowMap(string step, Scenes.Map map)
    {
        WaveManager waves = map.waves;
        WaveEndController end = map.end;
        // Names of the Controls object's direct children that are themselves active.
        string controls = string.Join(" ", waves.controls.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
        // Each HUD item's MenuItemHolder points at its gun; only guns that are active are listed.
        string guns = string.Join(" ", map.hud.itemMenuGos.Select(item => item.GetComponent<MenuItemHolder>().go).Where(gun => gun.activeSelf).Select(gun => gun.name));
        Show(step, $"enemies killed {waves.CurrentEnemies.text} of {waves.TotalEnemies.text}, time {waves.TimeObj.text}, cash {waves.CashObj.text}, health {map.health.HealthText.text}, ammo {map.gunButton.CurrAmmo.text}/{map.gunButton.MaxAmmo.text}");
        Console.WriteLine($"   shown: player {waves.player.activeSelf}, guns [{guns}], controls [{controls}], pause button {waves.pauseBtn.activeSelf}, pause menu {map.pause.pauseMenu.activeSelf}, end panel x {waves.WaveEndPanel.anchoredPosition3D.x}");
        // Scenes builds the WaveEndController disabled, so this line appears only after something
        // enables it.
        if (end.enabled)
        {
            Console.WriteLine($"   end screen: {end.levelStatus.text}, {end.WaveNumber.text}, {end.WaveMessageTxt.text}, next {end.btn_next.activeSelf}, quit {end.btn_quit.activeSelf}");
        }
    }
}
