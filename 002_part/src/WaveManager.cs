using UnityEngine;
using System.Collections;

[System.Serializable]
public class WaveManager : MonoBehaviour
{
	public GameObject[]		gos;
	
	[System.NonSerialized]
	public static int	WaveNum;
	
	public GameObject[] 	Waves;
	
	public 	string[]	WaveEndMessages;
	public	int[]		NumEenemyWave;
	public	int[]		WaveTimes;
	public	Texture[]	WaveObjectives;
	
	public	int 	NumEnemyInWave				=	0;
	private bool	isTimeRead					=	false;
	private float	TimeOfWave					=	0;
	
	public	float	TimeBeforeStartWave			=	7.0f;
	
	public	GameObject	player;
	public	GameObject	playerCamera;
	public	GameObject	WaveEndMenu;
	public	GameObject	WaveEndCamera;
	public	GameObject	controls;
	public 	GameObject	pauseBtn;
	
	public 	UnityEngine.UI.Text	CurrentEnemies;
	public	UnityEngine.UI.Text	TotalEnemies;
	public 	UnityEngine.UI.Text	TimeObj;
	public 	UnityEngine.UI.Text	CashObj;
	
	public 	UnityEngine.UI.Text	WaveObjectiveText;
	public	GameObject	LevelSevenText;
	public	UnityEngine.UI.RawImage	ObjectiveObj;
	
	[Tooltip("Player Positions according to each wave")]
	public 	Vector3[]	PlayerPosition;
	public 	Vector3[]	PlayerRotation;
	
	private bool 	spawnenable;
	
	[System.NonSerialized]			
	public static	bool	isWaveComplete		=	false;
	

	public virtual void Start () {
		spawnenable			=	true;
		WaveNum				=	1;
		SetNextObjective();
		// PlayerPosition and PlayerRotation need one entry per wave.
		ChangePlayerPosition();
		Waves[WaveNum-1].SetActive(true);
		
	}
	
	public virtual void WaveSeveneText() {
	}
	
	public virtual void ChangePlayerPosition() {
		player.gameObject.transform.localPosition	=	PlayerPosition[WaveNum-1];
		player.gameObject.transform.localEulerAngles=	PlayerRotation[WaveNum-1];
	}
	
	public virtual void Update () {
		if(spawnenable == true)
		{
			// Past the end of the array, the last count is kept.
			if(WaveNum<=	NumEenemyWave.Length)
				NumEnemyInWave			=	NumEenemyWave[WaveNum-1];
			gos 					= 	GameObject.FindGameObjectsWithTag("Enemy");
			
			// AllEnemiesDied clears spawnenable before its first wait, so this starts only once
			// per wave. A wave with no "Enemy" objects ends as won at once.
			if(gos.Length	<=	0)
				StartCoroutine(AllEnemiesDied());
			
			DisplayEnemiesCountAndTimeAndCash();
		}
	}
	
	public virtual void DisplayEnemiesCountAndTimeAndCash() {
		
		TotalEnemies.text 		= string.Empty + NumEnemyInWave;
		
		// Shows the difference between the expected count and the living enemies: 10 expected with
		// 3 alive shows 7.
		CurrentEnemies.text 	= Mathf.Abs((GameObject.FindGameObjectsWithTag("Enemy") as GameObject[]).Length - (NumEnemyInWave)).ToString();
		
		CashObj.text =	PlayerPrefs.GetInt("Cash").ToString();
	}
	
	public virtual void Timer () {
		// The wave's time is loaded once. NextWave clears isTimeRead for the next wave.
		if(isTimeRead == false)
		TimeOfWave		=	WaveTimes[WaveNum-1];
		
		isTimeRead		=	true;
		TimeOfWave		-= Time.deltaTime;
		// "00" rounds the value, so 7.6 shows "08".
		TimeObj.text 	= string.Empty + TimeOfWave.ToString("00");
		if(TimeOfWave	<=	0)
		{
			TimeOfWave	=	0;
			StartCoroutine(ActionToPerformAfterWaveOver(false));
		}
	}
	
	public virtual IEnumerator AllEnemiesDied () {
		spawnenable		=	false;
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(ActionToPerformAfterWaveOver(true));
	}
	
	public virtual IEnumerator ActionToPerformAfterWaveOver ( bool waveStatus ) {
		Debug.Log("over");
		// This runs on both a win and a loss.
		UnlockNextMap();
		yield return new WaitForSeconds(1);
		ShowAd();
		// This must be set before SetObjects, because the WaveEndController it enables reads
		// isWaveComplete in Start.
		isWaveComplete	=	waveStatus;
		spawnenable		=	false;
		Waves[WaveNum-1].SetActive(false);
		SetObjects(false);
	}
	
	public virtual void NextWave () {
		WaveNum++;
		if(WaveNum	<	NumEenemyWave.Length)
			NumEnemyInWave	=	NumEenemyWave[WaveNum];
		Waves[WaveNum-1].SetActive(true);
		SetNextObjective();
		isTimeRead		=	false;
		spawnenable		=	true;
		SetObjects(true);
	}
	
	public virtual void DirectStartNextWave () {
		spawnenable	=	false;
		Waves[WaveNum-1].SetActive(false);
		
		// The game advances only while WaveNum is below Waves.Length. Otherwise it unlocks and
		// leaves the map.
		if(WaveNum <= Waves.Length-1 ){
			(UnityEngine.GameObject.Find("NextWave").GetComponent(typeof(GUITexture)) as GUITexture).enabled = true;
			
			WaveNum++;	
			
			if(WaveNum	<	NumEenemyWave.Length)
				NumEnemyInWave	=	NumEenemyWave[WaveNum-1];
				
			(this.GetComponent(typeof(HealthRefill)) as HealthRefill).RefillChecker(WaveNum-1) ;	
			Waves[WaveNum-1].SetActive(true);
			SetNextObjective();
			isTimeRead		=	false;
			spawnenable	=	true;
		}
		else{
			UnlockNextMap();
			Application.LoadLevel("LevelSelection");
		}
		
	}
	
	public virtual void ShowAd() {
		Debug.Log("Show Ad mob Interstitial");
 	}
 	
	/// <summary>
	/// true shows gameplay. false shows the end menu and its camera. Either way, WaveEndController
	/// is enabled.
	/// </summary>
	public virtual void SetObjects ( bool val ) {
		player.SetActive(val);
		pauseBtn.SetActive(val);
		playerCamera.SetActive(val);
		WaveEndMenu.SetActive(!val);
		
		(((GameObject.Find("UI")).GetComponent(typeof(WaveEndController))) as WaveEndController).enabled = true;
		
		WaveEndCamera.SetActive(!val);
		controls.SetActive(val);
	}
	
	public virtual void SetNextObjective() {
	}
	
	public virtual void UnlockNextMap(){
		int num;
		num	=	PlayerPrefs.GetInt("CurrentLevel")+1;
		
		Debug.Log("currLevel: " + PlayerPrefs.GetInt("CurrentLevel") + " currAvail: " +PlayerPrefs.GetInt("LevelsAvailable"));
		// LevelsAvailable rises only when CurrentLevel equals it or is one higher. With both at 3,
		// it becomes 4, and replaying earlier levels leaves it unchanged.
		if(PlayerPrefs.GetInt("CurrentLevel")-1 == PlayerPrefs.GetInt("LevelsAvailable") || PlayerPrefs.GetInt("CurrentLevel") == PlayerPrefs.GetInt("LevelsAvailable") )
		{
			Debug.Log("DONE");
			PlayerPrefs.SetInt("LevelsAvailable", PlayerPrefs.GetInt("LevelsAvailable")+1);
		}
	}
}
