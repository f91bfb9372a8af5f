/*
 * Drives the main menu scene: the main, store, level selection, settings, quit and loading panels,
 * all switched by button callbacks. Start seeds PlayerPrefs defaults for the weapon unlock keys
 * and LevelPassed, and opens level selection directly when the gameplay scene has set IsNext.
 * Update re-reads points, unlock state, ad readiness and sound settings every frame, so buttons
 * and texts follow the saved values. The store browses the weapons array by index; buying spends
 * Points and selecting stores GunIndex. Choosing a level stores Level, then loads either the cut
 * scene or the gameplay scene asynchronously after a five-second realtime delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class UIManager_MM : MonoBehaviour {

    public GameObject MM_Panel;
    public GameObject Store_Panel;
    public GameObject LevelSelection_panel;

    /// <summary>
    /// Shown by AddtoCart when points fall short; CloseNotEnoughCash hides it again.
    /// </summary>
    public GameObject NotEnoughCash;

    public GameObject Loading_Panel;
    public GameObject SettingPanel;
    public GameObject QuitPanel;
    /// <summary>
    /// Button i is interactable only when i is below the saved LevelPassed count, so the array must
    /// have at least that many entries.
    /// </summary>
    public Button[] LevelBtn;


    /// <summary>
    /// Each weapon needs a WeaponProperty component, and its GameObject name forms its "IsUnlock"
    /// PlayerPrefs key.
    /// </summary>
    public GameObject[] weapons;
    public GameObject weaponery;
    public Text editname;
    public Text editprice;
    public Text editrange;
    public Text editrounds;
    public Text editintensity;

    /// <summary>
    /// Current position in weapons; shared by store browsing, buying, selecting and the buy/select
    /// button switch in Update.
    /// </summary>
    public int index;

    public Button Cart_btn;
    public Button SelectGun_btn;
    public Button rewarded_btn;
    public Text PriceText;
    public Text pointsTextGunSelection;
    public Slider bg_SourceSlider;
    public Slider soundSourceSlider;
    public AudioSource bg_Source;
    public AudioSource soundSource;
    public Button SoundOn;
    public Button SoundOff;
    int gunIndex =0;
    public Slider LoadingSlider;


	// Use this for initialization
	void Start () {
        Time.timeScale = 1f;
        UpdateLevelBtns();
        // Creates a locked entry for any weapon that has no saved unlock key, leaving bought
        // weapons as they are.
        foreach (GameObject g in weapons)
        {
            if (!PlayerPrefs.HasKey(g.name + "IsUnlock"))
            {
                PlayerPrefs.SetInt(g.name + "IsUnlock" , 0);
                PlayerPrefs.Save();
            }
        }
        // The first weapon is unlocked on every start.
        PlayerPrefs.SetInt(weapons[0].name + "IsUnlock" , 1);
        PlayerPrefs.Save();
        if(!PlayerPrefs.HasKey("GunIndex"))
        {
            PlayerPrefs.GetInt("GunIndex" , 0);
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // A fresh save gets LevelPassed 1, so level 0 is playable.
        if(PlayerPrefs.GetInt("LevelPassed")==0)
        {
            PlayerPrefs.SetInt("LevelPassed" , 1);
        }
        if(PlayerPrefs.GetInt("Removeads")==0)
        {
            
            AdsManager.Instance.ShowAdmobBannerAtTopLeft();
            AdsManager.Instance.ShowAdmobBannerAtTopRight();
        }
        AdsManager.Instance.HideAdmobBannerAtBottomLeft();
        AdsManager.Instance.HideAdmobBannerAtBottomRight();
        // Set by the gameplay scene's next button; the flag is cleared here, so a later return
        // shows the main panel.
        if (PlayerPrefs.GetInt("IsNext") == 1)
        {
            PlayerPrefs.SetInt("IsNext", 0);
            LevelSelectionScreenOpen();
            AdsManager.Instance.HideAdmobBannerAtBottomLeft();
            AdsManager.Instance.HideAdmobBannerAtBottomRight();
        }
    }
	#region Update function
	// Update is called once per frame
	void Update () {
        PriceText.text = PlayerPrefs.GetInt("Points" , 0).ToString();
        pointsTextGunSelection.text = PlayerPrefs.GetInt("Points", 0).ToString();
        // Shows the buy button for a locked weapon and the select button for an unlocked one.
        if (PlayerPrefs.GetInt(weapons[index].name + "IsUnlock") == 0)
        {
            Cart_btn.gameObject.SetActive(true);
            SelectGun_btn.gameObject.SetActive(false);
        }
        else
        {
            Cart_btn.gameObject.SetActive(false);
            SelectGun_btn.gameObject.SetActive(true);
        }
        // Escape only opens the quit dialog from the main panel.
        if (MM_Panel.activeSelf && Input.GetKeyDown(KeyCode.Escape))
        {
            OpenQuit();
        }   
        // Volumes follow the settings sliders every frame.
        bg_Source.volume = bg_SourceSlider.value;
        soundSource.volume = soundSourceSlider.value;
        // The rewarded button is enabled while either ad source reports a ready ad, and is hidden
        // altogether once ads are removed.
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            if (Advertisement.IsReady(AdsManager.zoneId) || AppLovin.IsIncentInterstitialReady())
            {
                rewarded_btn.interactable = true;
            }
            else
            {
                rewarded_btn.interactable = false;
            }
        }
        else
        {
            rewarded_btn.gameObject.SetActive(false);
        }
        // Sound 0 shows SoundOn and plays audio; Sound 1 shows SoundOff and pauses it.
        if(PlayerPrefs.GetInt("Sound") == 0)
        {
            
            SoundOff.gameObject.SetActive(false);
            SoundOn.gameObject.SetActive(true);
            AudioListener.pause = false;
        }
        if(PlayerPrefs.GetInt("Sound") == 1)
        {
            SoundOff.gameObject.SetActive(true);
            SoundOn.gameObject.SetActive(false);
            AudioListener.pause = true;

        }
    }
    #endregion

    #region OnclickScreenOpen Functions
    /// <summary>
    /// Returns to the main panel and hides the other panels and the bottom banners; top banners are
    /// shown unless ads are removed.
    /// </summary>
    public void MainMenuScreenOpen()
    {
        MM_Panel.SetActive(true);
        Store_Panel.SetActive(false);
        LevelSelection_panel.SetActive(false);
        weaponery.SetActive(false);
        SettingPanel.SetActive(false);
        AdsManager.Instance.HideAdmobBannerAtBottomLeft();
        AdsManager.Instance.HideAdmobBannerAtBottomRight();
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            AdsManager.Instance.ShowAdmobBannerAtTopRight();
            AdsManager.Instance.ShowAdmobBannerAtTopLeft();
        }

    }
    /// <summary>
    /// Opens the store with the weapon display and refreshes the stats for the current index.
    /// </summary>
    public void StoreScreenOpen()
    {
        Store_Panel.SetActive(true);
        MM_Panel.SetActive(false);
        LevelSelection_panel.SetActive(false);
        weaponery.SetActive(true);
        OnWeaponSelection(index);
        AdsManager.Instance.HideAdmobBannerAtBottomLeft();
        AdsManager.Instance.HideAdmobBannerAtBottomRight();
    }
    public void LevelSelectionScreenOpen()
    {
        LevelSelection_panel.SetActive(true);
        Store_Panel.SetActive(false);
        MM_Panel.SetActive(false);
        UpdateLevelBtns();
        weaponery.SetActive(false);
        AdsManager.Instance.HideAdmobBannerAtBottomRight();
        AdsManager.Instance.HideAdmobBannerAtBottomLeft();
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            AdsManager.Instance.ShowAdmobBannerAtTopLeft();
        }

    }
    #endregion
    #region OnButton Functions
    /// <summary>
    /// Locks every button, then unlocks the first LevelPassed of them; for example, LevelPassed 3
    /// unlocks buttons 0 to 2. Button 0 is always unlocked, even with LevelPassed 0.
    /// </summary>
    public void UpdateLevelBtns()
    {
        foreach (Button b in LevelBtn)
        {
            b.interactable = false;
        }
        for (int i = 0; i < PlayerPrefs.GetInt("LevelPassed"); i++)
        {
            LevelBtn[i].interactable = true;
        }
        LevelBtn[0].interactable = true;
    }

    /// <summary>
    /// The stored Level is read by the gameplay scene's manager as Levelno.
    /// </summary>
    public void OnLevelSelection(int  index)
    {
        PlayerPrefs.SetInt("Level" , index);
        PlayerPrefs.Save();
        OpenLoading(index);
    }

    /// <summary>
    /// Activates the chosen weapon and copies its WeaponProperty values into the stat texts.
    /// </summary>
    public void OnWeaponSelection(int value)
    {
        index = value;
        weapons[index].SetActive(true);
        editname.text = weapons[index].GetComponent<WeaponProperty>().Name.ToString();
        editprice.text = weapons[index].GetComponent<WeaponProperty>().Price.ToString();
        editrange.text = weapons[index].GetComponent<WeaponProperty>().Range.ToString();
        editrounds.text = weapons[index].GetComponent<WeaponProperty>().Rounds.ToString();
        editintensity.text = weapons[index].GetComponent<WeaponProperty>().intensity.ToString();
    }
    #endregion

    #region GunInventory_Explore
    /// <summary>
    /// Hides the current weapon, steps index by value and wraps around. With five weapons, index 4
    /// plus 1 becomes 0, and index 0 minus 1 becomes 4.
    /// </summary>
    public void GunInventroy_explore(int value)
    {
        weapons[index].SetActive(false);
        if (index <= weapons.Length - 1 && index >= 0)
        {
            index += value;
        }
        if(index  > weapons.Length - 1)
        {
            index = 0;
        }
        if(index < 0)
        {
            index = weapons.Length - 1;
        }
        weapons[index].SetActive(true);
        Debug.Log("index : " + index);
        editname.text = weapons[index].GetComponent<WeaponProperty>().Name.ToString();
        editprice.text = weapons[index].GetComponent<WeaponProperty>().Price.ToString();
        editrange.text = weapons[index].GetComponent<WeaponProperty>().Range.ToString();
        editrounds.text = weapons[index].GetComponent<WeaponProperty>().Rounds.ToString();
        editintensity.text = weapons[index].GetComponent<WeaponProperty>().intensity.ToString();
    }

    #endregion

    #region AddToCart / SelectGun / OnReward Fun 
    public void AddtoCart()
    {
        // Buying needs saved Points of at least the weapon's Price; the weapon is then unlocked
        // and the price deducted. For example, 1000 points and a 600 price leave 400.
        if(PlayerPrefs.GetInt("Points") >= weapons[index].GetComponent<WeaponProperty>().Price)
        {
            Debug.Log("added to cart");
            PlayerPrefs.SetInt(weapons[index].name + "IsUnlock", 1);
            PlayerPrefs.Save();
            PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") - weapons[index].GetComponent<WeaponProperty>().Price);
            PlayerPrefs.Save();
        }
        else
        {
            Debug.Log("not enough cash");
            NotEnoughCash.SetActive(true);
            weaponery.SetActive(false);

        }
       
    }
    public void SelectGun()
    {
        // Saves the selected index as GunIndex, then moves on to level selection.
        PlayerPrefs.SetInt("GunIndex", index);
        PlayerPrefs.Save();
        LevelSelectionScreenOpen();
    }
    public void OpenSettings()
    {
        SettingPanel.SetActive(true);
        if(PlayerPrefs.GetInt("Removeads") == 0)
        {
        }
    }

    /// <summary>
    /// Level 0 starts the cut scene and every other level starts the gameplay scene; all four
    /// banners show during loading unless ads are removed.
    /// </summary>
    public void OpenLoading(int Levelno)
    {
        Loading_Panel.SetActive(true);
        if(Levelno == 0)
        {
            
            StartCoroutine(StartCutScene());
        }
        else
        {
         
          StartCoroutine(StartGamePlay());
        }
        if(PlayerPrefs.GetInt("Removeads")==0)
        {
            AdsManager.Instance.ShowAdmobBannerAtTopRight();
            AdsManager.Instance.ShowAdmobBannerAtTopLeft();
            AdsManager.Instance.ShowAdmobBannerAtBottomRight();
            AdsManager.Instance.ShowAdmobBannerAtBottomLeft();
        }
    }
    #endregion
    #region CoroutinesToRunLoading
    /// <summary>
    /// Both loaders wait five real seconds with the loading panel up before the asynchronous load
    /// starts.
    /// </summary>
    IEnumerator StartCutScene()
    {
        
        yield return new WaitForSecondsRealtime(5f);
        StartCoroutine(AsynchronousLoad("CutScene"));
        yield return null;
       
    }
    IEnumerator StartGamePlay()
    {
      
        yield return new WaitForSecondsRealtime(5f);

        StartCoroutine(AsynchronousLoad("Gp_Scene"));
        yield return null;
      
    }
    #endregion
    #region OnClickfunctions
    public void rateus()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.ixmeto.army.bottle.sniper.shooter.master");
    }
    public void moreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Tallanex+Solutions");
    }
    #endregion

    /// <summary>
    /// Shows the quit dialog and, unless ads are removed, three banners; NoQuit hides the dialog
    /// and the bottom banners.
    /// </summary>
    private void Quit()
    {
        QuitPanel.SetActive(true);
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            AdsManager.Instance.ShowAdmobBannerAtTopRight();
            AdsManager.Instance.ShowAdmobBannerAtBottomLeft();
            AdsManager.Instance.ShowAdmobBannerAtBottomRight();
        }

    }

    public void OpenQuit()
    {
        Quit();
    }

    public void YesQuit()
    {
        Application.Quit();
    }
    public void NoQuit()
    {
        AdsManager.Instance.HideAdmobBannerAtBottomLeft();
        AdsManager.Instance.HideAdmobBannerAtBottomRight();
        QuitPanel.SetActive(false);
    }

    /// <summary>
    /// Requests a rewarded video from AdsManager.
    /// </summary>
    public void OnRewardedVideo()
    {
        AdsManager.Instance.ShowUnityAndApplovinRewardedVideo();
       
    }
    public void CloseNotEnoughCash()
    {
        NotEnoughCash.SetActive(false);
        weaponery.SetActive(true);
    }
    /// <summary>
    /// SoundOnFun stores Sound 1 and pauses audio, swapping in the SoundOff button; SoundOffFun
    /// does the reverse.
    /// </summary>
    public void SoundOnFun()
    {
        PlayerPrefs.SetInt("Sound" , 1);
        PlayerPrefs.Save();
        AudioListener.pause = true;
        SoundOff.gameObject.SetActive(true);
        SoundOn.gameObject.SetActive(false);
    }

    public void SoundOffFun()
    {
        PlayerPrefs.SetInt("Sound", 0);
        PlayerPrefs.Save();
        AudioListener.pause = false;
        SoundOff.gameObject.SetActive(false);
        SoundOn.gameObject.SetActive(true);
    }



    /// <summary>
    /// Adds 300 to the saved points.
    /// </summary>
    public void OnReward()
    {
        PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") + 300);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Loads the scene without activating it. Unity holds progress at 0.9 until activation is
    /// allowed, so progress is divided by 0.9 to fill the slider; 0.45, for example, shows as 0.5.
    /// Activation is allowed once 0.9 is reached.
    /// </summary>
    IEnumerator AsynchronousLoad(string scene)
    {
        yield return null;

        //Begin to load the Scene you specify
        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
        //Don't let the Scene activate until you allow it to
        ao.allowSceneActivation = false;
        //When the load is still in progress, output the Text and progress bar
        while (!ao.isDone)
        {
            // Loading progress
            float progress = Mathf.Clamp01(ao.progress / 0.9f);
            Debug.Log("Loading progress: " + (progress * 100) + "%");
            LoadingSlider.value = progress;

            // Check if the load has finished
            if (ao.progress == 0.9f)
            {
                Debug.Log("Press a key to start");
                ao.allowSceneActivation = true;
            }

            yield return null;
        }
    }
}
