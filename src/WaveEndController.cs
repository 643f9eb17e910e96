/*
 * Drives the end-of-wave screen. Start reads the static WaveManager.WaveNum and isWaveComplete and
 * takes the wave count from the WaveManager object. On completion it adds that wave's bounty to
 * the saved "Cash" value. It then sets the status text and buttons. The button handlers load
 * LevelSelect or Map_1, quit the application, or advance CurrentLevel.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WaveEndController : MonoBehaviour {
	
		public	UnityEngine.UI.Text 	levelStatus;
		public	Sprite 		MissionBegin;
		public	Sprite 		lvl_complete;
		public	Sprite 		lvl_failed;

		public 	GameObject	btn_home;
		public 	GameObject	btn_next;
		public 	GameObject	btn_quit;
		public 	GameObject	btn_restart;

		public	UnityEngine.UI.RawImage 		WaveMessage;
		public 	UnityEngine.UI.Text 			WaveMessageTxt;
		
		public 	UnityEngine.UI.Text 			WaveNumber;
		
		public	GameObject	WaveManagerObj;
		
		public 	int[]	CashToAdd;
		private int 	WaveNum 	= 	0;
		private int 	TotalWaves 	=	0;
		
		public 	GameObject	loading;

	public virtual void Start ()  {
		// WaveNum is still 0 here, so "Level # 0" shows until OnCompleteAction or OnFailedAction
		// rewrites it.
		ShowEndText();		
		btn_next.SetActive(false);
		btn_quit.SetActive(false);
		WaveNum = WaveManager.WaveNum;
		// This is the last index of Waves: five waves give 4.
		TotalWaves = WaveManagerObj.gameObject.GetComponent<WaveManager>().Waves.Length	-	1;
		AddCashAfterLevel();		
		Updates();
	}
	
	public virtual void AddCashAfterLevel(){
		if(WaveManager.isWaveComplete == true)
		{
			btn_next.SetActive(true);
			btn_quit.SetActive(false);
			WaveMessageTxt.enabled					=	true;
			// Bounties are indexed one below the wave number, so wave 3 pays CashToAdd[2].
			WaveMessageTxt.text						= "Bounty Earned: " + CashToAdd[WaveNum-1].ToString();
			PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt("Cash") + CashToAdd[WaveNum-1]);
		}
		else{
			btn_next.SetActive(false);
			btn_quit.SetActive(true);
			WaveMessageTxt.enabled 					= true;
			WaveMessageTxt.text						= "Bounty Earned: 0";
		}
	}
	
	public virtual void  Updates() {
		WaveNum	=	WaveManager.WaveNum;
		if(WaveNum    ==    0)
		{
			Debug.Log("first " );
			// The hiding runs synchronously before the first yield, so it finishes before the
			// status actions below run.
			StartCoroutine(HideObjectsIfWaveZero());
		}
		
		if(WaveManager.isWaveComplete == true){
			Debug.Log("complete " );
			OnCompleteAction();
		}
		else{
			Debug.Log("failed " );
			OnFailedAction();
		}
	}
	
	public virtual IEnumerator HideObjectsIfWaveZero() {
		btn_restart.SetActive(false);
		btn_home.SetActive(false);
		WaveNumber.enabled	= false;		
		yield return new WaitForSeconds(1);
	}
	
	public virtual void OnCompleteAction() {
		// Skipped for wave 0 so the buttons hidden by HideObjectsIfWaveZero stay hidden.
		if(WaveNum != 0)
		{
			levelStatus.text					= "Completed";
			btn_restart.SetActive(true);
			btn_home.SetActive(true);
			WaveMessageTxt.enabled = true;
		}
		
		ShowEndText();
	}
	
	public virtual void ShowEndText () {
		WaveNumber.text							= "Level # " + WaveNum.ToString();
	}
	
	public virtual void OnFailedAction() {
		if(WaveNum != 0)
		{
			levelStatus.text					= "Failed";
			btn_restart.SetActive(true);
			btn_home.SetActive(true);
		}
		
		ShowEndText();
	}
	
	public virtual void GoToMenu () {
		Debug.Log("GoToMenu");
		GameStarter.showStory = false;
		loading.SetActive(true);
		Application.LoadLevelAsync("LevelSelect");
	}
	
	public virtual void Restart () {
		Debug.Log("Restart");
		loading.SetActive(true);
		Application.LoadLevelAsync("Map_1");
	}
	
	public virtual void Quit () {
		Debug.Log("Quit");
		Application.Quit();
	}
	
	public virtual void Next () {
		// Without braces, this guard covers the whole if/else, so Next does nothing when no
		// WaveManager exists.
		if(FindObjectOfType<WaveManager>())
		if(WaveNum	<=	TotalWaves){
			PlayerPrefs.SetInt("CurrentLevel", WaveNum+1);
			loading.SetActive(true);
			Application.LoadLevelAsync("Map_1");
		}
		else
			Application.LoadLevel("LevelSelect");
	}
	
	public virtual void UnlockNextMap(){
		int num	=	PlayerPrefs.GetInt("CurrentLevel")+1;
		// CurrentLevel 2 sets the key "Map_3_Available" to 1.
		PlayerPrefs.SetInt("Map_" + num	+	"_Available", 1);
	}
}
