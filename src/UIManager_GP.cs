/*
 * Drives the gameplay scene's overlays: the objective, tutorial, pause, revive, review, pre-ad,
 * level complete and level fail panels. Other scripts reach it through the static _instance to
 * call LevelCompleteFun, LevelFailFun or DestruptComp. The isComplete and isfailed flags make the
 * first result final, and DestruptComp turns a later completion into a failure. Gameplay is frozen
 * by setting Time.timeScale to a tiny value rather than zero, and delays use realtime waits so
 * they still run. Progress, points, sound and ad-removal choices are read from and written to
 * PlayerPrefs keys that the main menu scene also uses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class UIManager_GP : MonoBehaviour
{
    /// <summary>
    /// Set by whichever instance wakes first; later instances leave it unchanged.
    /// </summary>
    public static UIManager_GP _instance;

    #region GameObjects
    [Header("Objectives")]
    public string[] objective_array;
    public Text ObjectiveText;

    [Header("LevelPassed Points")]
    public int[] PointsLevelPassed;
    public int[] CreatureKillsCount;
    public int[] DifferentKillsCount;
    [Header("LevelFail Points")]
    public int[] PointsLevelFail;



    [Header("Panels")]
    public GameObject LevelCompletePanel;
    [Header("Panels")]
    public GameObject LevelFailPanel;
    [Header("Panels")]
    public GameObject PausePanel;
    [Header("Panels")]
    public GameObject ObjectivePanel;
    [Header("Panels")]
    public GameObject QuitPanel;
    [Header("Panels")]
    public GameObject PreAdPanel;
    [Header("Panels")]
    public GameObject RevivePanel;
    [Header("Panels")]
    public GameObject TutoiralPanel;
    [Header("Panels")]
    public GameObject ReviewPanel;


    public int Levelno;

    [Header("Level Completes ")]
    public string[] Completes_array;
    public Text CreatureKills;
    public Text DifferentKills;
    public Text perfectKills;

    public Text LevelCompleteText;
    public Text LevelCompleteScore;

    public GameObject[] awardedGuns;

    [Header("Level Completes ")]
    public Text LevelFailScore;


    [Header("Pre Ad ")]
    public Sprite CompleteSprite;
    [Header("Pre Ad ")]
    public Sprite FailSprite;
    [Header("Pre Ad ")]
    public Sprite pauseSprite;

    /// <summary>
    /// Once either isComplete or isfailed is true, neither LevelCompleteFun nor LevelFailFun does
    /// anything more.
    /// </summary>
    bool isComplete;
    bool isfailed;

    /// <summary>
    /// Makes the revive panel appear at most once per scene load.
    /// </summary>
    bool isRevivePanel;

    public Button CashBtn;
    public Button RewardedVideo;
    public Slider ReviverSlider;

    public Text PriceText;

    /// <summary>
    /// Hitpoints below this value open the revive panel; Start raises it to 150 on level 11.
    /// </summary>
    public float IndangerhealthtoRevive = 100;
    /// <summary>
    /// Set by DestruptComp; makes LevelCompleteFun report a failure instead.
    /// </summary>
    bool isDestrupted;
    #endregion
    #region StartFun
    void Awake()
    {
        Time.timeScale = 1f;
        if (!_instance)
        {
            _instance = this;
        }
    }
    void Start()
    {
        Time.timeScale = 1f;
        if (!_instance)
        {
            _instance = this;
        }
        // A Sound value of 0 leaves audio playing and 1 pauses it; any other value leaves
        // AudioListener.pause as it was.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            AudioListener.pause = false;
        }

        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            AudioListener.pause = true;
        }
        // Level index chosen in the main menu; defaults to 0.
        Levelno = PlayerPrefs.GetInt("Level", 0);

        if (Levelno == 11)
        {
            IndangerhealthtoRevive = 150;
        }
        // Build index 3 is treated as the gameplay scene here and in Update; only there is the
        // objective shown and the revive check run.
        if(SceneManager.GetActiveScene().buildIndex == 3)
        {
           ObjectiveFun();
        }
       
        isComplete = false;
        isfailed = false;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Banners are hidden when play starts and shown again by the pause, complete and fail
        // paths.
        AdsManager.Instance.HideAdmobBannerAtTopLeft();
        AdsManager.Instance.HideAdmobBannerAtTopRight();
        AdsManager.Instance.HideAdmobBannerAtBottomLeft();
        AdsManager.Instance.HideAdmobBannerAtBottomRight();
    }
    #endregion
    #region OnUpdateFun
    void Update()
    {
        // When any of the three AdsTypeAndDefaultSetting flags is raised while the pre-ad overlay
        // is up, the overlay is hidden and ClassDefaultSetting is called.
        if (AdsTypeAndDefaultSetting.isPause || AdsTypeAndDefaultSetting.islevelcomplete || AdsTypeAndDefaultSetting.islevelFailed)
        {
            if (PreAdPanel.activeSelf)
            {
                PreAdPanel.SetActive(false);
                AdsTypeAndDefaultSetting.ClassDefaultSetting();
            }
        }
        if (SceneManager.GetActiveScene().buildIndex == 3)
        {
            PriceText.text = PlayerPrefs.GetInt("Points", 0).ToString();
            // Revive is offered once: health under the threshold opens the panel, freezes time and
            // sets isRevivePanel, so this block does not run again.
            if(playercontroller._instance.hitpoints < IndangerhealthtoRevive &&!isRevivePanel)
            {
                Debug.Log("revive...........");
                // The cash button is only made interactable when the player can pay the 300 points
                // that CashRevive deducts.
                if(PlayerPrefs.GetInt("Points") >= 300)
                {
                    CashBtn.interactable = true;
                }
                RevivePanel.SetActive(true);
                // A near-zero scale freezes gameplay while Update keeps running, so the slider
                // below can still advance.
                Time.timeScale = 0.000001f;
                isRevivePanel = true;
            }
            if (RevivePanel.activeSelf)
            {
                Debug.Log("Revive panel counting " + Time.unscaledDeltaTime * 1f);
                // Advances by real seconds because scaled time is nearly stopped; for example, a
                // maxValue of 5 closes the panel after about five real seconds and restores normal
                // time.
                ReviverSlider.value += Time.unscaledDeltaTime*1f;
                if(ReviverSlider.value >= ReviverSlider.maxValue)
                {
                    RevivePanel.SetActive(false);
                    Time.timeScale = 1f;
                }
            }
        }
    }
    #endregion
    #region Complete/Fail Functions
    public void LevelCompleteFun()
    {
        // Ignored once the level has already completed or failed.
        if (!isComplete & !isfailed)
        {
            // A completion after DestruptComp is routed into the fail path.
            if(isDestrupted)
            {
                LevelFailFun();
            }
            else
            { 
            if (PlayerPrefs.GetInt("Sound") == 0)
            {
                // With sound on, audio is paused while the result panel shows.
                AudioListener.pause = true;
            }

            LevelCompletePanel.SetActive(true);
            // Points earned are added to the saved total; for example, 500 saved plus a
            // PointsLevelPassed[Levelno] of 200 gives 700.
            PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points", 0) + PointsLevelPassed[Levelno]);
            PlayerPrefs.Save();
            LevelCompleteText.text = Completes_array[Levelno];
            LevelCompleteScore.text = PointsLevelPassed[Levelno].ToString();
            CreatureKills.text = CreatureKillsCount[Levelno].ToString();
            DifferentKills.text = DifferentKillsCount[Levelno].ToString();
            // The perfect-kills figure is a random value from 1 to 4, because the int overload of
            // Random.Range excludes its upper bound.
            perfectKills.text = Random.Range(1, 5).ToString();
            // Unlocks the next level only when this is the furthest level reached and it is below
            // 19. With Levelno 2 and LevelPassed 3, 3 >= 3, so LevelPassed becomes 4; replaying
            // level 0 then gives 1 >= 4, so nothing changes.
            if (Levelno < 19 && Levelno + 1 >= PlayerPrefs.GetInt("LevelPassed"))
            {
                PlayerPrefs.SetInt("LevelPassed", PlayerPrefs.GetInt("LevelPassed") + 1);
                PlayerPrefs.Save();
            }
            // Only the first nine levels award a gun, so awardedGuns needs at least nine entries.
            if(Levelno < 9)
            {
                awardedGuns[Levelno].SetActive(true);
            }
            if (PlayerPrefs.GetInt("Removeads") == 0)
            {
                preAdPanel("Comp");
            }
            if (PlayerPrefs.GetInt("Removeads") == 0)
            {
                AdsManager.Instance.ShowAdmobBannerAtTopLeft();
                AdsManager.Instance.ShowAdmobBannerAtTopRight();
                AdsManager.Instance.ShowAdmobBannerAtBottomLeft();
            }
            isComplete = true;
                // The review prompt appears on even level indices: 0, 2, 4 and so on.
                if(Levelno % 2 == 0)
                {
                    OpenReviewPanel();
                }
             }           
        }
    }

    /// <summary>
    /// Mirrors the completion path without awarding points or unlocking levels.
    /// </summary>
    public void LevelFailFun()
    {
        if (!isfailed && !isComplete)
        {
            if (PlayerPrefs.GetInt("Sound") == 0)
            {
                AudioListener.pause = true;
            }
            LevelFailPanel.SetActive(true);
            if (PlayerPrefs.GetInt("Removeads") == 0)
            {
                preAdPanel("Fail");
            }
            if (PlayerPrefs.GetInt("Removeads") == 0)
            {
                AdsManager.Instance.ShowAdmobBannerAtTopLeft();
                AdsManager.Instance.ShowAdmobBannerAtTopRight();
                AdsManager.Instance.ShowAdmobBannerAtBottomLeft();
            }
            isfailed = true;
        }
    }
    public void OpenReviewPanel()
    {
        ReviewPanel.SetActive(true);
    }
    #endregion
    #region Pause Button Functions
    public void DestruptComp()
    {
        isDestrupted = true;
    }
    /// <summary>
    /// Pauses audio if sound is enabled, freezes time and shows the pause panel. Unless ads are
    /// removed, it also shows the pre-ad overlay and banners.
    /// </summary>
    public void PauseFun()
    {
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            AudioListener.pause = true;
        }
        Time.timeScale = 0.000001f;
        PausePanel.SetActive(true);
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            preAdPanel("Pause");
        }
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            AdsManager.Instance.ShowAdmobBannerAtTopLeft();
            AdsManager.Instance.ShowAdmobBannerAtTopRight();
            AdsManager.Instance.ShowAdmobBannerAtBottomLeft();
        }
    }
    /// <summary>
    /// Undoes PauseFun; AudioListener is only resumed when the saved sound setting is on.
    /// </summary>
    public void ResumeFun()
    {
        Time.timeScale = 1f;
        PausePanel.SetActive(false);
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            AudioListener.pause = false;
        }
        AdsManager.Instance.HideAdmobBannerAtBottomLeft();
        AdsManager.Instance.HideAdmobBannerAtBottomRight();
        AdsManager.Instance.HideAdmobBannerAtTopLeft();
        AdsManager.Instance.HideAdmobBannerAtTopRight();

    }
    /// <summary>
    /// Only the bottom-right banner is hidden here; other banners shown by the result path stay up.
    /// </summary>
    public void CancelFunReviewPanel()
    {
        Time.timeScale = 1f;
        ReviewPanel.SetActive(false);
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            AudioListener.pause = false;
        }
        AdsManager.Instance.HideAdmobBannerAtBottomRight();
    }
    #endregion
    #region Objective Panel Function
    /// <summary>
    /// Freezes time and shows the current level's objective text; CrossObjectiveFun or
    /// ObjectiveCloseFun resumes play.
    /// </summary>
    public void ObjectiveFun()
    {
        Debug.Log("Objective fun");
        Time.timeScale = 0.00001f;
        ObjectivePanel.SetActive(true);
        ObjectiveText.text = objective_array[Levelno];
    }
    #endregion
    #region CrossObjectivePanel
    public void CrossObjectiveFun()
    {
        Time.timeScale = 1f;
        ObjectivePanel.SetActive(false);
    }
    /// <summary>
    /// Freezes time for the tutorial panel until Crosstutorial resumes it.
    /// </summary>
    public void tutorialFun()
    {
        Time.timeScale = 0.00001f;
        TutoiralPanel.SetActive(true);
    }
    public void Crosstutorial()
    {
        Time.timeScale = 1f;
        TutoiralPanel.SetActive(false);
    }
    #endregion

    public void ObjectiveCloseFun()
    {
        Time.timeScale = 1f;
        ObjectivePanel.SetActive(false);
    }
    #region OtherFunctions
    public void BacktoMainFun()
    {
        SceneManager.LoadScene("Splash");
    }
    public void RestartFun()
    {
        SceneManager.LoadScene("Gp_Scene");
    }


    /// <summary>
    /// The IsNext flag makes the main menu open its level selection screen on load; the main menu
    /// then clears it.
    /// </summary>
    public void NextFun()
    {
        PlayerPrefs.SetInt("IsNext", 1);
        SceneManager.LoadScene("MainMenu");
    }
    #endregion

    #region pre Ad
    /// <summary>
    /// Recognises "Pause", "Comp" and "Fail"; any other string does nothing. The overlay's first
    /// child must carry an Image, whose sprite is swapped for each case.
    /// </summary>
    public void preAdPanel(string action)
    {
        if (action == "Pause")
        {
            PreAdPanel.transform.GetChild(0).GetComponent<Image>().sprite = pauseSprite;
            StartCoroutine(AdsShow(0));
            PreAdPanel.SetActive(true);

        }
        else if (action == "Comp")
        {
            PreAdPanel.SetActive(true);
            PreAdPanel.transform.GetChild(0).GetComponent<Image>().sprite = CompleteSprite;
            StartCoroutine(AdsShow(1));

        }
        else if (action == "Fail")
        {
            PreAdPanel.transform.GetChild(0).GetComponent<Image>().sprite = FailSprite;
            PreAdPanel.SetActive(true);
            StartCoroutine(AdsShow(2));
        }
    }
    /// <summary>
    /// Shows banners, then waits 0.3 real seconds so the wait still ends while time is frozen. It
    /// then requests the ad for index 0 (pause), 1 (complete) or 2 (fail).
    /// </summary>
    IEnumerator AdsShow(int index)
    {
        AdsManager.Instance.ShowAdmobBannerAtTopLeft();
        AdsManager.Instance.ShowAdmobBannerAtTopRight();
        AdsManager.Instance.ShowAdmobBannerAtBottomLeft();
        yield return new WaitForSecondsRealtime(0.3f);
        if (index == 0)
        {
            AdsManager.Instance.ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting.Pause);
        }
        else if (index == 1)
        {
            AdsManager.Instance.ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting.levelcomplete);
        }
        else if (index == 2)
        {
            AdsManager.Instance.ShowLevelFailedAds();
        }
        yield return null;
    }
    IEnumerator lateAdCallPause()
    {
        yield return new WaitForSecondsRealtime(1.5f);

        PreAdPanel.SetActive(false);
        yield return null;
    }
    IEnumerator lateAdCallComp()
    {
        yield return new WaitForSecondsRealtime(1.5f);

        PreAdPanel.SetActive(false);
        yield return null;
    }
    IEnumerator lateAdCallFail()
    {
        yield return new WaitForSecondsRealtime(1.5f);

        PreAdPanel.SetActive(false);
        yield return null;
    }
    #endregion

    #region Used functions
    /// <summary>
    /// Waits one real second, then loads the CutScene scene; callers must start it with
    /// StartCoroutine.
    /// </summary>
    public IEnumerator StartCutScene()
    {
        yield return new WaitForSecondsRealtime(1f);

        SceneManager.LoadScene("CutScene");
        yield return null;
      
    }
    #endregion
    #region Extra Fun
    /// <summary>
    /// Restores health to 1000, deducts 300 saved points and unfreezes time; Update only enables
    /// CashBtn when at least 300 points are saved.
    /// </summary>
    public void CashRevive()
    {
        playercontroller._instance.hitpoints = 1000;
        PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") - 300);
        PlayerPrefs.Save();
        RevivePanel.SetActive(false);
        Time.timeScale = 1f;
    }

    public void RewardedRevive()
    {
    }
    #endregion
    /// <summary>
    /// Opens an external rating link through Application.OpenURL.
    /// </summary>
    public void rateus()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.ixmeto.army.bottle.sniper.shooter.master");
    }
}
