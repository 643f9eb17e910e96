using UnityEngine;

public class GameStarter : MonoBehaviour
{
    public static bool showStory = true;

    // CALLED when player clicks on a level
    public void SelectLevel(int level)
    {
        // Saved so the loaded map starts at this level's wave.
        PlayerPrefs.SetInt("CurrentLevel", level);
        GameObject.Find("LevelSelect").GetComponent<Animator>().SetBool("ShowLevelsFromLeft", false);
        GameObject.Find("WeaponSelect").GetComponent<Animator>().SetBool("ShowWeapon", true);
    }
}
