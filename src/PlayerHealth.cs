/*
 * Tracks player health from 100 and mirrors it in a text field. Damage subtracts hits unless
 * NotHitWhenProne is set and flashes blood overlays. At zero or below it disables controls and
 * calls CallActionToPerformFromOutside(false) on a WaveManager if one exists. Medicine refills
 * health.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerHealth : MonoBehaviour {
	
	private     float	health = 100;
	
	public 		GameObject	bloodSplash;
	public 		bool		showBloodSplash;
	
	public 		GameObject	bloodScreen;
	public 		bool		showBloodScreen;
	
	public		GameObject	controls;
	
	public		UnityEngine.UI.Text		HealthText;
	[HideInInspector]
	public 		bool NotHitWhenProne = false; 

	public virtual void  Start () {
		Debug.Log("Music: " +  PlayerPrefs.GetInt("Music"));
		Debug.Log("Sound: " + PlayerPrefs.GetInt("Sound"));
	}

	public virtual void Damage ( int damageAmount) {
		if(NotHitWhenProne == false){
			// Health 30 hit for 40 becomes -10, which shows briefly before the death branch writes
			// 0.
			health -= damageAmount;
			HealthText.text  = health.ToString();
			StartCoroutine(BloodSplash());
		}
	
		// This check runs even when hits are ignored. Death comes at zero health or below.
		if (health <= 0) {
			controls.SetActive(false);
			HealthText.text  = "0";
			PlayerDie();
		}
	}
	
	public virtual void Medicine(){
		Debug.Log("Got medicine");
		Debug.Log("b: " + health);
		// Health is set to 100 rather than raised, so pickups never push it above 100.
		health = 100;
		HealthText.text  = health.ToString();
		Debug.Log("a: " + health);
	}
	
	/// <summary>
	/// The two effects run one after the other, so with both enabled one hit takes 2 seconds. Each
	/// hit starts its own coroutine.
	/// </summary>
	public virtual IEnumerator BloodSplash () {
		if (showBloodSplash) {
			bloodSplash.SetActive(true);
			yield return new WaitForSeconds(1.5f);
			bloodSplash.SetActive(false);
		}
		if (showBloodScreen) {
			bloodScreen.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			bloodScreen.SetActive(false);
		}
	}
	
	public virtual void PlayerDie () {
		if(FindObjectOfType<WaveManager>()){
			FindObjectOfType<WaveManager>().CallActionToPerformFromOutside(false);
		}
	}
}
