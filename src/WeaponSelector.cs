/*
 * Runs the weapon shop before a match. Weapons are numbered from 1, with ownership kept in
 * PlayerPrefs keys Weapon_N_Available and price and UI found at index N - 1. Choosing an owned
 * weapon stores its number and loads Map_1, while choosing an unowned one buys it if cash allows.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponSelector : MonoBehaviour
{
    public GameObject loading;
    public GameObject[] Weapons;
    public int[] WeaponsPrice;
    public Button Back;
    public Text Message;
    public Text Cash;

    void Start()
    {
        // Each time this scene starts, cash is set to 3200 and only weapon 1 is marked owned,
        // overwriting earlier purchases.
        PlayerPrefs.SetInt("Cash", 3200);
        Cash.text = "Cash: " + PlayerPrefs.GetInt("Cash");
        PlayerPrefs.SetInt("Weapon_1_Available", 1);
        PlayerPrefs.SetInt("Weapon_2_Available", 0);
        PlayerPrefs.SetInt("Weapon_3_Available", 0);
        PlayerPrefs.SetInt("Weapon_4_Available", 0);
        CheckWeaponsAvailable();
    }

    private void CheckWeaponsAvailable()
    {
        for (int i = 1; i <= Weapons.Length; i++)
        {
            if (PlayerPrefs.GetInt("Weapon_" + i + "_Available").Equals(1))
            {
                // Hides the Buy child of owned weapons; the loop covers every index of Weapons,
                // and keys never set read as the PlayerPrefs default 0.
                Weapons[i - 1].transform.FindChild("Buy").gameObject.SetActive(false);
            }
        }
    }

    // Hides the Weapon SCREEN
    public void HideWeaponMenu()
    {
        Message.enabled = false;
        GameObject.Find("WeaponSelect").GetComponent<Animator>().SetBool("ShowWeapon", false);
    }

    // CALLED when player clicks on a weapon
    public void SelectedWeapon(int WeaponNum)
    {
        Debug.Log("Num: " + WeaponNum);

        if (PlayerPrefs.GetInt("Weapon_" + WeaponNum + "_Available").Equals(1))
        {
            Message.enabled = false;
            LoadGameWithWeapon(WeaponNum);
        }
        else if (PlayerPrefs.GetInt("Cash") < WeaponsPrice[WeaponNum - 1])
        {
            Message.enabled = true;
            Message.text = "Not Enough Cash";
        }
        else
        {
            // The cash check above is strict, so buying at exactly the price is allowed: cash 3200
            // with price 3200 leaves 0, and price 1500 leaves 1700.
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - WeaponsPrice[WeaponNum - 1]);
            PlayerPrefs.SetInt("Weapon_" + WeaponNum + "_Available", 1);
            Weapons[WeaponNum - 1].transform.FindChild("Buy").gameObject.SetActive(false);
            Cash.text = "Cash: " + PlayerPrefs.GetInt("Cash");
            Message.enabled = true;
            Message.text = "Purchased";
        }
    }

    public void LoadGameWithWeapon(int WeaponNum)
    {
        DeactivateAll();
        PlayerPrefs.SetInt("WeaponNum", WeaponNum);
        loading.SetActive(true);
        Application.LoadLevelAsync("Map_1");
    }

    public void DeactivateAll()
    {
        Back.interactable = false;
        for (int i = 1; i <= Weapons.Length; i++)
        {
            // Disables each weapon's child button named like the weapon itself, along with Back,
            // so nothing can be chosen again while the map loads.
            Weapons[i - 1].transform.FindChild(Weapons[i - 1].name).GetComponent<Button>().interactable = false;
        }
    }

    public void BackBtn()
    {
        GameObject.Find("LevelSelect").GetComponent<Animator>().SetBool("ShowLevelsFromLeft", true);
        GameObject.Find("WeaponSelect").GetComponent<Animator>().SetBool("ShowWeapon", false);
    }
}
