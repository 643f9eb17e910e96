using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gun menu items and the ammo texts; touching an item equips its gun.
/// </summary>
public class Hud : MonoBehaviour
{
    public GameObject[] itemMenuGos;
    public Text currentClipAmmoText;
    public Text totalAmmoText;

    // Only the gun held by item num stays active.
    public void ItemTouch(int num)
    {
        for (int i = 0; i < itemMenuGos.Length; i++)
        {
            itemMenuGos[i].GetComponent<MenuItemHolder>().go.SetActive(i == num);
        }
    }
}
