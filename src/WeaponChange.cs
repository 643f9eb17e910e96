/*
 * Drives a button that cycles through the HUD's weapon items. Each press applies the current
 * slot's sprite and ammo text, hands the slot to the Hud, then advances the slot, wrapping after
 * maxGunNum, which is one on wave 1 and two otherwise.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WeaponChange : MonoBehaviour
{
    public GameObject Hud;

    public int maxGunNum = 2;

    private int currGunNum = 1;
    public Text CurrAmmo, MaxAmmo;

    private bool showBullets;

    void Start()
    {
        WeaponControlWithLevels();
    }

    private void WeaponControlWithLevels()
    {
        if (WaveManager.WaveNum.Equals(1))
        {
            maxGunNum = 1;
        }
        else
        {
            maxGunNum = 2;
        }
    }

    IEnumerator Fill()
    {
        yield return new WaitForSeconds(1);
        foreach (GameObject menuGo in Hud.GetComponent<Hud>().itemMenuGos)
        {
            if (menuGo.GetComponent<MenuItemHolder>().go)
            {
            }
        }
    }

    public void ItemTouchCall(int num)
    {
        GunChange();
    }

    private void GunChange()
    {
        // Slots are 1-based and converted to 0-based here before advancing; with two guns,
        // successive presses use indices 0, 1, 0, 1.
        ChangeSprite(currGunNum - 1);
        ChangeBulletCount(currGunNum - 1);
        Hud.GetComponent<Hud>().ItemTouch(currGunNum - 1);
        CurrentGunVariableStatus();
    }

    private void CurrentGunVariableStatus()
    {
        currGunNum++;
        if (currGunNum > maxGunNum)
        {
            currGunNum = 1;
        }
        showBullets = true;
    }

    private void ChangeSprite(int num)
    {
        SpriteState spriteState = new SpriteState();
        // The button's pressed sprite becomes the chosen item's image.
        spriteState.pressedSprite = Hud.GetComponent<Hud>().itemMenuGos[num].GetComponent<Image>().sprite;
        GetComponent<Button>().spriteState = spriteState;
    }

    public void Update()
    {
        if (showBullets)
        {
            // After the first press, the ammo labels copy the Hud's clip and total text every
            // frame.
            ChangeBulletCount(currGunNum);
        }
    }

    private void ChangeBulletCount(int num)
    {
        CurrAmmo.text = Hud.GetComponent<Hud>().currentClipAmmoText.text;
        MaxAmmo.text = Hud.GetComponent<Hud>().totalAmmoText.text;
    }
}
