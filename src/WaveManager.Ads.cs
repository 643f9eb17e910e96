/*
 * Logs a message when an interstitial ad is requested.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class WaveManager : MonoBehaviour
{
	public virtual void ShowAd() {
		Debug.Log("Show Ad mob Interstitial");
 	}
}
