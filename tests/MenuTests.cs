/*
 * Checks the menu scene's level choice and weapon shop by calling their button handlers and
 * reading PlayerPrefs, UI fields, animator flags and the loaded scene name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelChoiceTests : SceneTest
{
    [Fact]
    public void SelectLevelStoresItAndOpensTheWeaponPanel()
    {
        Scenes.Menu menu = Scenes.BuildMenu();
        // Preset so the handler is seen turning the level panel's flag off.
        Animator("LevelSelect").SetBool("ShowLevelsFromLeft", true);
        menu.starter.SelectLevel(3);
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.True(Animator("WeaponSelect").GetBool("ShowWeapon"));
        Assert.False(Animator("LevelSelect").GetBool("ShowLevelsFromLeft"));
    }
}

public class WeaponShopTests : SceneTest
{
    private readonly Scenes.Menu menu;

    public WeaponShopTests()
    {
        // Written before the build so StartGivesCashAndWeaponOneOnly can show that the shop's
        // first frame overwrites them with 3200 cash and weapon 1 alone.
        PlayerPrefs.SetInt("Cash", 50);
        foreach (int i in new[] { 2, 3, 4 })
        {
            PlayerPrefs.SetInt("Weapon_" + i + "_Available", 1);
        }
        menu = Scenes.BuildMenu();
        Run(Frame);
    }

    private bool BuyShown(int weapon)
    {
        // A weapon entry's Buy child is visible while that weapon is unbought.
        return menu.shop.Weapons[weapon - 1].transform.FindChild("Buy").gameObject.activeSelf;
    }

    [Fact]
    public void StartGivesCashAndWeaponOneOnly()
    {
        Assert.Equal(3200, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("Cash: 3200", menu.shop.Cash.text);
        Assert.Equal(new[] { 1, 0, 0, 0 }, new[] { 1, 2, 3, 4 }.Select(i => PlayerPrefs.GetInt("Weapon_" + i + "_Available")));
        Assert.Equal(new[] { false, true, true, true }, new[] { 1, 2, 3, 4 }.Select(BuyShown));
    }

    [Fact]
    public void AWeaponAboveTheCashIsNotBought()
    {
        // Weapon 4 costs more than 3200, so only the message appears and cash and ownership stay
        // unchanged.
        menu.shop.SelectedWeapon(4);
        Assert.True(menu.shop.Message.enabled);
        Assert.Equal("Not Enough Cash", menu.shop.Message.text);
        Assert.Equal(3200, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(0, PlayerPrefs.GetInt("Weapon_4_Available"));
        Assert.True(BuyShown(4));
    }

    [Fact]
    public void AWeaponWithinTheCashIsBoughtThenStartsTheGame()
    {
        menu.shop.SelectedWeapon(2);
        Assert.Equal("Purchased", menu.shop.Message.text);
        // 3200 minus 1700 puts weapon 2 at 1500. Buying does not start the game, so the scene name
        // is still the empty one the base constructor loaded.
        Assert.Equal("Cash: 1700", menu.shop.Cash.text);
        Assert.False(BuyShown(2));
        Assert.Equal("", Application.loadedLevelName);

        // Choosing a weapon already owned stores it, locks Back and every weapon button, shows
        // loading and loads Map_1.
        menu.shop.SelectedWeapon(2);
        Assert.Equal(2, PlayerPrefs.GetInt("WeaponNum"));
        Assert.False(menu.shop.Back.interactable);
        Assert.All(menu.shop.Weapons, weapon => Assert.False(weapon.transform.FindChild(weapon.name).GetComponent<UnityEngine.UI.Button>().interactable));
        Assert.True(menu.shop.loading.activeSelf);
        Assert.Equal("Map_1", Application.loadedLevelName);
    }

    [Fact]
    public void HideAndBackCloseTheWeaponPanel()
    {
        // The failed purchase first shows the message, so hiding the panel can be seen clearing
        // it.
        menu.shop.SelectedWeapon(4);
        Animator("WeaponSelect").SetBool("ShowWeapon", true);
        menu.shop.HideWeaponMenu();
        Assert.False(menu.shop.Message.enabled);
        Assert.False(Animator("WeaponSelect").GetBool("ShowWeapon"));

        Animator("WeaponSelect").SetBool("ShowWeapon", true);
        menu.shop.BackBtn();
        Assert.True(Animator("LevelSelect").GetBool("ShowLevelsFromLeft"));
        Assert.False(Animator("WeaponSelect").GetBool("ShowWeapon"));
    }
}
