/*
 * Runs a level's waves. The starting wave comes from the saved CurrentLevel and the player is
 * placed from per-wave position arrays. While spawning is enabled, each frame counts enemies
 * tagged Enemy, refreshes the HUD and counts the wave timer down. A wave ends when no enemies
 * remain on a non-objective wave, when time runs out, or when CallActionToPerformFromOutside is
 * called. Every path leads to ActionToPerformAfterWaveOver, which runs once, unlocks the next
 * level on success, then hides the player and controls and slides in the end panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class WaveManager : MonoBehaviour
{

    #region Variable

    /// <summary>
    /// Holds the 1-based wave number, so every per-wave array is read at WaveNum - 1; WeaponChange
    /// reads it to decide the gun count.
    /// </summary>
    public static int WaveNum = 0;

    [HideInInspector]
    public GameObject[] gos;

    public GameObject[] Waves; // Define waves as many as you want by increasing the size of this array

    [Tooltip("Check the Wave which you want to complete on Objetive Completion not on Enemy Count")]
    public bool[] isObjectiveBased; // Define waves as many as you want by increasing the size of this array

    public string[] WaveEndMessages; // End Messages after completing each wave

    public int[] NumEenemyWave; // Number of enemies spawn in each wave

    public int[] WaveTimes;

    public Texture[] WaveObjectives;

    public int NumEnemyInWave;

    private bool isTimeRead;
    private float TimeOfWave;

    public float TimeBeforeStartWave = 7f;

    public GameObject player;
    public GameObject playerCamera;

    // End Variables
    public GameObject WaveEndMenu;

    // WaveEnd Panel
    public RectTransform WaveEndPanel;

    /// <summary>
    /// Lets the wave-end sequence run only once, although Update and Timer can request it on many
    /// frames.
    /// </summary>
    private bool isWaveEndCalled;

    //for wave 7
    public GameObject WaveEndCamera;

    public GameObject controls;
    public GameObject weaponSelectControl;
    public GameObject pauseBtn;

    public bool sholdadd = false;

    private int mn = 0;

    public Text CurrentEnemies;
    public Text TotalEnemies;
    public Text TimeObj;
    public Text CashObj;
    public Text WaveObjectiveText;
    public GameObject LevelSevenText;
    public RawImage ObjectiveObj;

    [Tooltip("Player Positions according to each wave")]
    public Vector3[] PlayerPosition;
    public Vector3[] PlayerRotation;

    private bool spawnenable;

    public static bool isWaveComplete;
    #endregion


    #region Monobehaviour Callbacks

    void Start()
    {
        spawnenable = true;
        WaveNum = PlayerPrefs.GetInt("CurrentLevel");
        SetNextObjective();
        ChangePlayerPosition();
        // CurrentLevel must lie between 1 and Waves.Length; for example, 3 activates Waves[2].
        Waves[WaveNum - 1].SetActive(true);
    }

    private void WaveSeveneText()
    {
    }

    private void ChangePlayerPosition()
    {
        player.gameObject.transform.localPosition = PlayerPosition[WaveNum - 1];
        player.gameObject.transform.localEulerAngles = PlayerRotation[WaveNum - 1];
    }

    // Update is called once per frame
    void Update()
    {
        if (spawnenable)
        {
            if (WaveNum <= NumEenemyWave.Length) // Get enemies of each wave from array
            {
                NumEnemyInWave = NumEenemyWave[WaveNum - 1];
            }

            gos = GameObject.FindGameObjectsWithTag("Enemy");

            // Objective-based waves skip this check and end through CallActionToPerformFromOutside
            // or the timer instead.
            if (gos.Length <= 0 && !isObjectiveBased[WaveNum - 1])
            {
                StartCoroutine(AllEnemiesDied());
            }
            DisplayEnemiesCountAndTimeAndCash();
            Timer();
        }
    }

    private void DisplayEnemiesCountAndTimeAndCash()
    {
        TotalEnemies.text = "" + NumEnemyInWave;
        // Shows kills so far: with 10 enemies in the wave and 3 still tagged Enemy, it displays 7.
        CurrentEnemies.text = Mathf.Abs(
            GameObject.FindGameObjectsWithTag("Enemy").Length - NumEnemyInWave).ToString();
        CashObj.text = PlayerPrefs.GetInt("Cash").ToString();
    }

    private void Timer()
    {
        // WaveTimes is read only on the first tick of a wave; NextWave and DirectStartNextWave
        // clear isTimeRead so the next wave reloads it.
        if (!isTimeRead)
        {
            TimeOfWave = WaveTimes[WaveNum - 1];
        }
        isTimeRead = true;
        TimeOfWave -= Time.deltaTime;
        if (TimeOfWave <= 0)
        {
            TimeOfWave = 0;
            // Reaching zero ends the wave as failed; this call repeats every later frame, but
            // isWaveEndCalled lets only the first one through.
            StartCoroutine(ActionToPerformAfterWaveOver(false));
        }
        // The "00" format rounds to whole seconds, so 7.6 shows as "08".
        TimeObj.text = "" + TimeOfWave.ToString("00");
    }

    // Called when all enemies of current wave have died
    IEnumerator AllEnemiesDied()
    {
        // Cleared first so Update stops starting this coroutine on later frames during the
        // half-second wait.
        spawnenable = false;

        yield return new WaitForSeconds(0.5f);

        StartCoroutine(ActionToPerformAfterWaveOver(true));
    }

    public void CallActionToPerformFromOutside(bool val)
    {
        StartCoroutine(ActionToPerformAfterWaveOver(val));
    }

    IEnumerator ActionToPerformAfterWaveOver(bool waveStatus)
    {
        if (!isWaveEndCalled)
        {
            isWaveEndCalled = true;

            if (waveStatus)
            {
                UnlockNextMap();
            }
            // mn rises from 0 to 1 on the first successful ending and stays there.
            if (waveStatus && mn < 1)
            {
                mn++;
            }

            yield return new WaitForSeconds(1);
            ShowAd();

            isWaveComplete = waveStatus;
            // Spawning stays enabled through the one-second wait, so the enemy count and timer
            // keep updating until this point.
            spawnenable = false;
            Waves[WaveNum - 1].SetActive(false);
            SetObjects(false);
        }
    }

    private void NextWave()
    {
        WaveNum++;
        if (WaveNum < NumEenemyWave.Length)
        {
            NumEnemyInWave = NumEenemyWave[WaveNum];
        }
        Waves[WaveNum - 1].SetActive(true);
        SetNextObjective();
        isTimeRead = false;
        spawnenable = true;
        SetObjects(true);
    }

    private void DirectStartNextWave()
    {
        spawnenable = false;
        Waves[WaveNum - 1].SetActive(false);
        // True while a later wave exists: with 3 waves, WaveNum 2 advances to 3, while WaveNum 3
        // unlocks the next map and loads LevelSelection.
        if (WaveNum <= Waves.Length - 1)
        {
            GameObject.Find("NextWave").GetComponent<GUITexture>().enabled = true;
            WaveNum++;
            if (WaveNum < NumEenemyWave.Length)
            {
                NumEnemyInWave = NumEenemyWave[WaveNum - 1];
            }
            Waves[WaveNum - 1].SetActive(true);
            SetNextObjective();
            isTimeRead = false;
            spawnenable = true;
        }
        else
        {
            UnlockNextMap();
            Application.LoadLevel("LevelSelection");
        }
    }

    private void SetObjects(bool val)
    {
        player.SetActive(val);
        pauseBtn.SetActive(val);
        // The BloodScreen is hidden whichever value is passed, and the panel slide and the
        // WaveEndController enabling also run for both values.
        GameObject.Find("UI").transform.FindChild("BloodScreen").gameObject.SetActive(false);
        StartCoroutine(TweenCall
        (
            WaveEndPanel,
            -1080f,
            0f,
            0f
        ));
        GameObject.Find("UI").GetComponent<WaveEndController>().enabled = true;
        SetControls(val);
        weaponSelectControl.SetActive(val);
    }

    private void SetControls(bool val)
    {
        // Toggles each direct child of controls except the one named EventSystem, which keeps UI
        // events flowing.
        foreach (Transform t in controls.transform)
        {
            if (t.name != "EventSystem")
            {
                t.gameObject.SetActive(val);
            }
        }
    }

    IEnumerator TweenCall(RectTransform obj, float tweenValue, float tweenDelayTime, float waitDelayCoroutine)
    {
        yield return new WaitForSeconds(waitDelayCoroutine);
        // Moves relative to the current anchored x, so -1080 shifts the panel 1080 units left over
        // 0.6 seconds with spring easing.
        LeanTween.moveX
        (
            obj,
            obj.anchoredPosition3D.x + tweenValue,
            0.6f
        )
            .setEase(LeanTweenType.easeSpring)
            .setDelay(tweenDelayTime);
    }

    private void SetNextObjective()
    {
    }

    private void UnlockNextMap()
    {
        // Raises LevelsAvailable only when the level played is the newest or one past it:
        // CurrentLevel 3 with LevelsAvailable 3 makes it 4, while replaying level 1 leaves it
        // unchanged.
        if (PlayerPrefs.GetInt("CurrentLevel") - 1 == PlayerPrefs.GetInt("LevelsAvailable") ||
            PlayerPrefs.GetInt("CurrentLevel") == PlayerPrefs.GetInt("LevelsAvailable"))
        {
            Debug.Log("DONE");
            PlayerPrefs.SetInt("LevelsAvailable", PlayerPrefs.GetInt("LevelsAvailable") + 1);
        }
    }
    #endregion
}
