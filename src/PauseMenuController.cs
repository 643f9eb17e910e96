/*
 * Switches between gameplay and a pause screen. Enabling the component hides the player, controls,
 * lights and pause button and shows the menu. Resume reverses this and disables the component,
 * while the menu buttons reload a scene behind a loading overlay.
 */
using UnityEngine;

[System.Serializable]
public class PauseMenuController : MonoBehaviour {
		
	public GameObject		pauseMenu;
	public GameObject		player;
	public GameObject		WaveEndCamera;
	public GameObject		controls;
	public GameObject		lights;
	public GameObject		pauseBtn;
	public GameObject		loading;

	public virtual void OnEnable  () {
		SetObjects(false);
	}
	
	public virtual void Start  () {
	}
	
	/// <summary>
	/// True shows gameplay; the pause menu always takes the opposite state.
	/// </summary>
	public virtual void SetObjects ( bool val ) {
		pauseBtn.SetActive(val);
		pauseMenu.SetActive(!val);
		controls.SetActive(val);
		lights.SetActive(val);
		player.SetActive(val);
	}
	
	public virtual void GoToMenu (  ) {
		Debug.Log("GoToMenu");
		// Time.timeScale carries over into the next scene, so it is reset to 1 before loading.
		Time.timeScale = 1;
		GameStarter.showStory = false;
		loading.SetActive(true);
		Application.LoadLevelAsync("LevelSelect");
	}
	
	public virtual void  Restart () {
		Debug.Log("Restart");
		Time.timeScale = 1;
		loading.SetActive(true);
		Application.LoadLevelAsync("Map_1");
	}
	
	public virtual void Resume () {
		Debug.Log("Resume");
		SetObjects(true);
		// Disabling itself means the next enable runs OnEnable and pauses again.
		this.GetComponent<PauseMenuController>().enabled = false;
		Time.timeScale = 1;
	}
}
