/*
 * Health pickup: when the player enters its trigger it restores the player's health, plays its
 * sound unless the Sound setting is nonzero, and destroys itself after the clip's length.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Medicine : MonoBehaviour {

	private GameObject	player;

	public virtual void  Start () {
		player = GameObject.FindWithTag("Player");
	}
	
	public virtual void  OnTriggerEnter ( Collider other ) {
		 if (other.gameObject.tag ==  "Player") {
		 	other.gameObject.GetComponent<PlayerHealth>().Medicine();
		 	StartCoroutine(PlaySound());
		 }
	}
	
	public virtual IEnumerator PlaySound () {
		AudioSource audio = GetComponent<AudioSource>();
		if (PlayerPrefs.GetInt("Sound") == 0) {
			audio.Play();
		}
		// The wait uses the clip length even when sound is off, so the pickup stays in the scene
		// equally long either way.
		yield return new WaitForSeconds(audio.clip.length);
		DestroyObj();
	}
	
	public virtual void DestroyObj () {
		Destroy(gameObject);
	}
}
