/*
 * Builds the two scenes' objects as a scene file and the Inspector would give them: names,
 * parents, tags, layers, active flags and field values. BuildMenu makes the level and weapon
 * panels and the shop, and BuildMap makes the player, HUD, waves, end panel, turret, pickup and
 * pause controller, wiring the fields that link them. Neither method loads or clears a scene: each
 * new GameObject joins whatever scene SceneManager holds. The behaviours added here get their
 * Start from the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part of building a scene: its objects as the scene file would hold them, with
/// names, tags, layers and the fields set in the Inspector. Blank sprites and a silent clip stand
/// in for the art.
/// </summary>
public static class Scenes
{
    public class Menu
    {
        public GameStarter starter;
        public WeaponSelector shop;
    }

    /// <summary>
    /// The map's behaviours that Program drives or reads; other objects are reached through their
    /// fields.
    /// </summary>
    public class Map
    {
        public WaveManager waves;
        public PlayerHealth health;
        public Active turret;
        public Medicine medicine;
        public Hud hud;
        public WeaponChange gunButton;
        public PauseMenuController pause;
        public WaveEndController end;
    }

    // "LevelSelect": the level and weapon panels, the level buttons' GameStarter and the shop.
    public static Menu BuildMenu()
    {
        // Both panels are later looked up by name with GameObject.Find, so these names must match
        // those in GameStarter and Program.
        Make<Animator>("LevelSelect", null);
        Transform weapons = Make<Animator>("WeaponSelect", null).transform;
        Menu menu = new Menu { starter = Make<GameStarter>("Menu", null) };
        // The shop sits on the same object as GameStarter.
        menu.shop = menu.starter.gameObject.AddComponent<WeaponSelector>();
        menu.shop.loading = Make("Loading", null, false);
        menu.shop.Weapons = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Weapons[i] is named Weapon i+1. Each gets a Buy child and a Button child that shares
            // the weapon's name.
            GameObject weapon = menu.shop.Weapons[i] = Make("Weapon" + (i + 1), weapons);
            Make("Buy", weapon.transform);
            Make<Button>(weapon.name, weapon.transform);
        }
        // Listed in the same order as Weapons, so index 1, Weapon2, gets 1500.
        menu.shop.WeaponsPrice = new[] { 0, 1500, 2500, 4000 };
        menu.shop.Back = Make<Button>("Back", weapons);
        menu.shop.Message = Make<Text>("Message", weapons);
        menu.shop.Cash = Make<Text>("Cash", weapons);
        return menu;
    }

    // "Map_1": two waves of two enemies, one for each level.
    public static Map BuildMap()
    {
        Map map = new Map { waves = Make<WaveManager>("WaveManager", null) };
        WaveManager waves = map.waves;
        waves.player = Make("Player", null);
        waves.player.tag = "Player";
        waves.player.layer = 8;
        // A Collider of the default 0.5 radius is what the pickup's trigger and Physics.Raycast
        // can reach.
        waves.player.AddComponent<Collider>();
        waves.controls = Make("Controls", null);
        // Program's ShowMap lists whichever of these children are active.
        foreach (string control in new[] { "EventSystem", "Joystick", "Fire" })
        {
            Make(control, waves.controls.transform);
        }
        waves.pauseBtn = Make("PauseButton", null);

        Transform hud = Make("HUD", null).transform;
        map.hud = hud.gameObject.AddComponent<Hud>();
        // Item1 holds Gun1, which is active, and Item2 holds Gun2, which is built inactive; both
        // guns are children of the player.
        map.hud.itemMenuGos = new[] { Item("Item1", hud, Make("Gun1", waves.player.transform)), Item("Item2", hud, Make("Gun2", waves.player.transform, false)) };
        map.hud.currentClipAmmoText = Label("ClipAmmo", hud, "30");
        map.hud.totalAmmoText = Label("TotalAmmo", hud, "120");
        map.gunButton = Make<WeaponChange>("GunButton", hud);
        map.gunButton.gameObject.AddComponent<Button>();
        map.gunButton.Hud = hud.gameObject;
        map.gunButton.CurrAmmo = Label("CurrAmmo", hud);
        map.gunButton.MaxAmmo = Label("MaxAmmo", hud);
        // The gun button object also serves as WaveManager's weaponSelectControl.
        waves.weaponSelectControl = map.gunButton.gameObject;
        waves.CurrentEnemies = Label("CurrentEnemies", hud);
        waves.TotalEnemies = Label("TotalEnemies", hud);
        waves.TimeObj = Label("Time", hud);
        waves.CashObj = Label("Cash", hud);

        waves.Waves = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Both waves start inactive.
            waves.Waves[i] = Make("Wave" + (i + 1), null, false);
            for (int e = 0; e < 2; e++)
            {
                GameObject enemy = Make("Enemy", waves.Waves[i].transform);
                enemy.tag = "Enemy";
                // Enemies stand 30 along z; x = 4e − 2 gives −2 and 2.
                enemy.transform.localPosition = new Vector3(4 * e - 2, 0, 30);
            }
        }
        // Each array has one entry per wave, in Waves order: WaveTimes gives 90 to the first and
        // 10 to the second, and the second player pose is at (5, 0, −5), turned 90 about y.
        waves.isObjectiveBased = new bool[2];
        waves.NumEenemyWave = new[] { 2, 2 };
        waves.WaveTimes = new[] { 90, 10 };
        waves.PlayerPosition = new[] { new Vector3(0, 0, 0), new Vector3(5, 0, -5) };
        waves.PlayerRotation = new[] { new Vector3(0, 0, 0), new Vector3(0, 90, 0) };

        Transform ui = Make("UI", null).transform;
        // The RectTransform is added before any parent is set, so it replaces the plain Transform
        // and is the transform that gets parented under UI.
        waves.WaveEndPanel = new GameObject("WaveEndPanel").AddComponent<RectTransform>();
        waves.WaveEndPanel.parent = ui;
        // Starts at x = 1080; ShowMap prints the current x.
        waves.WaveEndPanel.anchoredPosition3D = new Vector3(1080, 0, 0);
        Transform panel = waves.WaveEndPanel;
        map.end = ui.gameObject.AddComponent<WaveEndController>();
        // Built disabled, so it gets no OnEnable, Start or Update until something enables it.
        map.end.enabled = false;
        map.end.WaveManagerObj = waves.gameObject;
        map.end.levelStatus = Label("LevelStatus", panel);
        map.end.WaveNumber = Label("WaveNumber", panel);
        map.end.WaveMessageTxt = Label("WaveMessage", panel);
        map.end.btn_home = Make("Home", panel);
        map.end.btn_next = Make("Next", panel);
        map.end.btn_quit = Make("Quit", panel);
        map.end.btn_restart = Make("Restart", panel);
        map.end.CashToAdd = new[] { 500, 800 };
        // Built inactive; the pause controller is given this same Loading object below.
        map.end.loading = Make("Loading", ui, false);

        map.health = waves.player.AddComponent<PlayerHealth>();
        map.health.bloodSplash = Make("BloodSplash", ui, false);
        map.health.bloodScreen = Make("BloodScreen", ui, false);
        map.health.showBloodSplash = map.health.showBloodScreen = true;
        // PlayerHealth gets the same Controls object as WaveManager and the pause controller.
        map.health.controls = waves.controls;
        map.health.HealthText = Label("Health", hud, "100");

        map.turret = Make<Active>("Turret", null);
        map.turret.transform.position = new Vector3(0, 0, 20);
        // The player is built at the origin, 20 units from the turret and so outside its Range of
        // 15.
        map.turret.target = waves.player;
        map.turret.Range = 15;

        GameObject pickup = Make("Medicine", null);
        pickup.transform.position = new Vector3(10, 0, 0);
        pickup.AddComponent<Collider>().isTrigger = true;
        // The clip lasts 0.5 s of scaled time, so isPlaying turns false half a second after Play.
        pickup.AddComponent<AudioSource>().clip = new AudioClip { length = 0.5f };
        map.medicine = pickup.AddComponent<Medicine>();

        map.pause = Make<PauseMenuController>("PauseController", null);
        // Disabled behaviours are skipped by the frame loop until Program enables this one.
        map.pause.enabled = false;
        map.pause.pauseMenu = Make("PauseMenu", ui, false);
        map.pause.player = waves.player;
        map.pause.controls = waves.controls;
        map.pause.lights = Make("Lights", null);
        map.pause.pauseBtn = waves.pauseBtn;
        map.pause.loading = map.end.loading;
        return map;
    }

    private static GameObject Make(string name, Transform parent, bool active = true)
    {
        // A GameObject joins the current scene as soon as it is constructed; one made inactive is
        // still reachable through fields but not through GameObject.Find.
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    private static T Make<T>(string name, Transform parent) where T : Component, new()
    {
        // The new object is always active here.
        return Make(name, parent).AddComponent<T>();
    }

    private static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Make<Text>(name, parent);
        label.text = text;
        return label;
    }

    private static GameObject Item(string name, Transform parent, GameObject gun)
    {
        GameObject item = Make(name, parent);
        // A blank sprite stands in for the item's art.
        item.AddComponent<Image>().sprite = new Sprite();
        item.AddComponent<MenuItemHolder>().go = gun;
        return item;
    }
}
