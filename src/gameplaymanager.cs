/*
 * Runs one gameplay scene. On Start it reads the mission index from PlayerPrefs key MS. Mission 0
 * begins the parachute landing sequence; any other mission places the player at that mission's
 * spawn point and enables its MissionManager. Other scripts report progress through the three
 * static flags, which Update polls each frame and turns into one-time calls to the landing,
 * complete or fail handlers. The complete and fail handlers log Firebase events, wait through
 * Invoke, then freeze time and show a result panel whose buttons restart, resume, return to the
 * menu or advance. Ad calls run only when the PlayerPrefs key ASD119 is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Firebase.Analytics;
using ControlFreak2;


public class gameplaymanager : MonoBehaviour {

    public GameObject Playerobj;
    public GameObject CircleParticles;
    public GameObject mainCamera;
    public GameObject parachuteDrop;

    public GameObject shootingUI;
    public GameObject parachuteUI;


    /// <summary>
    /// Static so any script can raise them without a reference to this object; Update reads them
    /// once per frame.
    /// </summary>
    public static bool missionFailedFlag = false;
    public static bool missionCompleteFlag = false;
    public static bool landingFlag = false;

    /// <summary>
    /// Latches once either result is handled, so Update reacts only to the first of complete or
    /// fail and never repeats it.
    /// </summary>
    bool missionIsComplete;
    bool missionIsFailed;


    int SelectedLVl;
    public GameObject lvl1, lvl2, lvl3;
    public GameObject pausePanal;
    public GameObject failPanal;
    public GameObject completePanal;
    public GameObject gameplaypanal;
    public GameObject loadingPanal;
    public GameObject objective;
    public Text objectiveTxt;
    public Text LoadingTXT;

    public GameObject Joystickhand, ParaChutehand, Scopebtn;
    public int currentMission, gunSelected;
    public ControlFreak2.TouchButton ChangeWeapon;

    /// <summary>
    /// allMissions and Playerpositions are indexed directly by currentMission, so each needs at
    /// least currentMission + 1 entries. Index 0 is also used by MissionAfterLand.
    /// </summary>
    public MissionManager[] allMissions = new MissionManager[0];
    public GameObject[] Playerpositions = new GameObject[0];
    public string[] missionCompletetxt = new string[0];

    void OnEnable()
    {
        if (PlayerPrefs.GetInt("ASD119") == 0)
        {
            AdmobScript.Instance.Hidebanner();
        }
    }

    void Start () {

        CoverShooter.Crosshair.GameComplete = false;

        // These statics outlive scene loads, so they must be cleared here, or a restarted mission
        // would finish or fail at once.
        landingFlag = false;
        missionCompleteFlag = false;
        missionFailedFlag = false;

        // The mission index selects the spawn point, the mission object, the level object and the
        // analytics event names used below.
        currentMission = PlayerPrefs.GetInt("MS");
        gunSelected = PlayerPrefs.GetInt("VS");
        

        // The scope button is switched on for mission 5 or when the stored GunId is 6; otherwise
        // it keeps its scene state.
        if (currentMission == 5 || PlayerPrefs.GetInt("GunId") == 6)
        {
            Scopebtn.SetActive(true);
        }

        // Mission 0 starts in the air, so the player and camera stay off until landingFlag leads
        // to MissionAfterLand.
        if (currentMission == 0)
        {
            CircleParticles.SetActive(true);
            objectiveTxt.text = "Successfully Land Near Enemy Base";
            shootingUI.SetActive(false);
            lvl1.SetActive(true);
            
            // Starts the hint chain: the joystick hint goes off at 2 s, the parachute hint comes
            // on at 5 s and goes off at 8 s.
            Invoke("disableTutorial", 2f);
            Joystickhand.SetActive(true);

        }
        else
        {
            parachuteUI.SetActive(false);
            Playerobj.SetActive(true);
            mainCamera.SetActive(true);
            // Missions 1 to 5 use lvl2 and missions 6 and above use lvl3; for example, mission 7
            // enables lvl3 and hides lvl2.
            if (currentMission<6)
            {
                lvl2.SetActive(true);
                lvl3.SetActive(false);
            }
            else
            {
                lvl2.SetActive(false);
                lvl3.SetActive(true);
            }
            
            Playerobj.transform.position = Playerpositions[currentMission].transform.position;
            allMissions[currentMission].gameObject.SetActive(true);
            // Only this branch schedules hiding the objective.
            Invoke("disableObj", 5f);
        }

        showbanner();
	}

    public void disableObj()
    {
        objective.SetActive(false);
    }
    public void showbanner()
    {
        if (PlayerPrefs.GetInt("ASD119") == 0)
        {
            AdmobScript.Instance.AdmobBannerTopCenter();
        }
    }

    void Update () {
		
		if(missionCompleteFlag && !missionIsComplete)
        {
            missionIsComplete = true;
            MissionCompleteFun();
        }

        // Guarded by the same latch as completion, so if both flags are set in one frame,
        // completion wins. The fail flag is cleared here, while the complete flag stays set and is
        // kept inert by the latch.
        if (missionFailedFlag && !missionIsComplete)
        {
            missionFailedFlag = false;
            missionIsComplete = true;
            MissionFailedFun();
        }

        if(landingFlag)
        {
            // Cleared before the call so the landing setup runs once for each time the flag is
            // raised.
            landingFlag = false;
            MissionAfterLand();
        }
	}

    IEnumerator LoadAsynch(int sceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);

        // Unity reports load progress only up to 0.9 before activation, so dividing by 0.9
        // stretches it to a full range. For example, 0.45 becomes 0.5 and is shown as "50".
        while(!operation.isDone)
        {
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            LoadingTXT.text = (progress*100).ToString("0");
            Debug.Log(progress);
            yield return null;
        }
    }

    /// <summary>
    /// Ends the parachute phase of mission 0. It swaps the parachute UI for the shooting UI,
    /// enables mission 0's manager and moves the now-active player to spawn point 0.
    /// </summary>
    public void MissionAfterLand()
    {
        lvl1.SetActive(false);
        allMissions[0].gameObject.SetActive(true);
        CircleParticles.SetActive(false);

        shootingUI.SetActive(true);
        parachuteUI.SetActive(false);

        Playerobj.SetActive(true);
        mainCamera.SetActive(true);
        Playerobj.transform.position = Playerpositions[0].transform.position;

    }

    /// <summary>
    /// Each tutorial step schedules the next with Invoke, so the hints run in a fixed order from
    /// one call in Start.
    /// </summary>
    public void disableTutorial()
    {
        Joystickhand.SetActive(false);
        Invoke("ShowParachuteTutorial", 3f);
    }

    public void ShowParachuteTutorial()
    {
        ParaChutehand.SetActive(true);
        Invoke("DisableParachuteTutorial", 3f);
    }

    public void DisableParachuteTutorial()
    {
        ParaChutehand.SetActive(false);
    }

    public void MissionCompleteFun()
    {
        if (currentMission==0)
        {
            FirebaseAnalytics.LogEvent("Mission_1_Completed", "Count", 1);
        }
        else if(currentMission == 1)
        {
            FirebaseAnalytics.LogEvent("Mission_2_Completed", "Count", 1);
        }
        else if (currentMission == 2)
        {
            FirebaseAnalytics.LogEvent("Mission_3_Completed", "Count", 1);
        }
        else if (currentMission == 3)
        {
            FirebaseAnalytics.LogEvent("Mission_4_Completed", "Count", 1);
        }
        else if (currentMission == 4)
        {
            FirebaseAnalytics.LogEvent("Mission_5_Completed", "Count", 1);
        }
        else if (currentMission == 5)
        {
            FirebaseAnalytics.LogEvent("Mission_6_Completed", "Count", 1);
        }
        else if (currentMission == 6)
        {
            FirebaseAnalytics.LogEvent("Mission_7_Completed", "Count", 1);
        }
        else if (currentMission == 7)
        {
            FirebaseAnalytics.LogEvent("Mission_8_Completed", "Count", 1);
        }
        else if (currentMission == 8)
        {
            FirebaseAnalytics.LogEvent("Mission_9_Completed", "Count", 1);
        }
        else if (currentMission == 9)
        {
            FirebaseAnalytics.LogEvent("Mission_10_Completed", "Count", 1);
        }


        // Every completion adds 250 coins, including replays of missions already cleared.
        int coins = PlayerPrefs.GetInt("PlayerCoins");
        coins += 250;
        PlayerPrefs.SetInt("PlayerCoins", coins);

        // Raises the stored Mission value only when it moves forward. For example, finishing
        // mission 3 while Mission is 3 stores 4, but replaying mission 1 while Mission is 4 leaves
        // it unchanged.
        if (currentMission+1 > PlayerPrefs.GetInt("Mission"))
        {
            PlayerPrefs.SetInt("Mission", currentMission+1);
        }


        CoverShooter.Crosshair.GameComplete = true;

        // The panel appears 3 s later, giving the end of the mission time to play out before time
        // is frozen.
        Invoke("showponal", 3f);
    }

    public void showponal()
    {
        FirebaseAnalytics.LogEvent("Mission_Complete", "Count", 1);

        if (PlayerPrefs.GetInt("ASD119") == 0)
        {
            AdmobScript.Instance.showSuccessAdd();
            AdmobScript.Instance.Hidebanner();
            AdmobScript.Instance.AdmobBannerBigBanner();
        }
        // Setting timeScale to 0 freezes scaled time; Invoke runs on scaled time, so pending
        // Invoke calls also stop until time is restored.
        Time.timeScale = 0f;
        completePanal.SetActive(true);
    }

    public void MissionFailedFun()
    {
        CoverShooter.Crosshair.GameComplete = true;
        // The fail panel, together with its analytics, waits 5 s, which is longer than the 3 s
        // completion delay.
        Invoke("showponalFilled", 5f);
    }

    public void showponalFilled()
    {
        if (currentMission == 0)
        {
            FirebaseAnalytics.LogEvent("Mission_1_Failed", "Count", 1);
        }
        else if (currentMission == 1)
        {
            FirebaseAnalytics.LogEvent("Mission_2_Failed", "Count", 1);
        }
        else if (currentMission == 2)
        {
            FirebaseAnalytics.LogEvent("Mission_3_Failed", "Count", 1);
        }
        else if (currentMission == 3)
        {
            FirebaseAnalytics.LogEvent("Mission_4_Failed", "Count", 1);
        }
        else if (currentMission == 4)
        {
            FirebaseAnalytics.LogEvent("Mission_5_Failed", "Count", 1);
        }
        else if (currentMission == 5)
        {
            FirebaseAnalytics.LogEvent("Mission_6_Failed", "Count", 1);
        }
        else if (currentMission == 6)
        {
            FirebaseAnalytics.LogEvent("Mission_7_Failed", "Count", 1);
        }
        else if (currentMission == 7)
        {
            FirebaseAnalytics.LogEvent("Mission_8_Failed", "Count", 1);
        }
        else if (currentMission == 8)
        {
            FirebaseAnalytics.LogEvent("Mission_9_Failed", "Count", 1);
        }
        else if (currentMission == 9)
        {
            FirebaseAnalytics.LogEvent("Mission_10_Failed", "Count", 1);
        }
        FirebaseAnalytics.LogEvent("Mission_Failed", "Count", 1);

        if (PlayerPrefs.GetInt("ASD119") == 0)
        {
            AdmobScript.Instance.showFailAdd();
            AdmobScript.Instance.Hidebanner();
            AdmobScript.Instance.AdmobBannerBigBanner();
        }
        Time.timeScale = 0f;
        failPanal.SetActive(true);
        
    }

    public void OnClickPause()
    {
        // This event and the restart and menu events send the mission index as their Count value,
        // not 1.
        FirebaseAnalytics.LogEvent("Game_Paused", "Count", currentMission);
        if (PlayerPrefs.GetInt("ASD119") == 0)
        {
            AdmobScript.Instance.showPauseAdd();
            AdmobScript.Instance.Hidebanner();
            AdmobScript.Instance.AdmobBannerBigBanner();
        }
        Time.timeScale = 0f;
        pausePanal.gameObject.SetActive(true);
    }

    public void OnclickRestart()
    {
        FirebaseAnalytics.LogEvent("Game_Restart", "Count", currentMission);

        if (PlayerPrefs.GetInt("ASD119") == 0)
        {
            AdmobScript.Instance.showMidScene1Add();
        }
        // Time must be restored before the Invoke, because Invoke would never fire while timeScale
        // is still 0 from the panel.
        Time.timeScale = 1f;
        loadingPanal.SetActive(true);
        Invoke("LoadingSceneReset", 1.5f);
    }

    void LoadingSceneReset()
    {
        // Reloads build index 1 rather than the active scene; Start then rebuilds state from
        // PlayerPrefs and resets the static flags.
        SceneManager.LoadScene(1);
    }

    public void OnClickResume()
    {
        Time.timeScale = 1f;

        if (PlayerPrefs.GetInt("ASD119") == 0)
        {
            AdmobScript.Instance.Hidebanner();
        }
        pausePanal.gameObject.SetActive(false);

        // The banner comes back half a second after resuming, once the pause panel's larger banner
        // has been hidden.
        Invoke("showbanner", 0.5f);
    }

    public void OnClickMainMenu()
    {
        FirebaseAnalytics.LogEvent("Gameplay_To_MainMenu", "Count", currentMission);
        
        if (PlayerPrefs.GetInt("ASD119") == 0)
        {
            AdmobScript.Instance.showMainMenuAdd();
            AdmobScript.Instance.Hidebanner();
        }

        Time.timeScale = 1f;
        loadingPanal.SetActive(true);
        // Loads through the coroutine so that LoadingTXT shows percent progress; restart and next
        // instead load synchronously after a fixed delay.
        StartCoroutine(LoadAsynch(0));
    }

    public void OnClickNext()
    {
        if (PlayerPrefs.GetInt("ASD119") == 0)
        {
            AdmobScript.Instance.showMidScene2Add();
        }

        Time.timeScale = 1f;
        // MS is overwritten with the current index only when the stored Mission is below
        // currentMission + 1. After a normal completion, MissionCompleteFun has already raised
        // Mission to that value, so MS is then left as it was.
        if (PlayerPrefs.GetInt("Mission") < currentMission+1)
        {
            PlayerPrefs.SetInt("MS", currentMission);
        }
        PlayerPrefs.SetInt("Next", 1);
        loadingPanal.SetActive(true);
        Invoke("LoadingSceneNext", 1.5f);
    }

    public void LoadingSceneNext()
    {
        // Loads build index 0, the same scene that OnClickMainMenu loads, with Next set to 1 in
        // PlayerPrefs beforehand.
        SceneManager.LoadScene(0);
    }
}
