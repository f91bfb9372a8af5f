/*
 * Plays the cut scene for one level. On Awake it reads the saved "Level" preference into Levelno,
 * activates that entry of Levels and turns on the matching camera through CutSceneCameras.
 * PrintDialog starts a coroutine that shows that level's dialog lines one at a time in dialogtxt,
 * stepping the shared index count. Level 0 runs in three sub-steps tracked by level0; the first
 * two coroutines advance level0, reset count and switch cameras, but nothing in this class starts
 * the next set, so PrintDialog has to run again. StartGamePlay then either loads the gameplay
 * scene or reports a completed level, depending on Levelno.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CutSceneManager : MonoBehaviour
{
    /// <summary>
    /// Indexed directly by the saved level number, so it needs at least Levelno + 1 entries or
    /// Awake throws IndexOutOfRangeException.
    /// </summary>
    [Header("CutScene Levels")]
    public GameObject[] Levels;
    /// <summary>
    /// CutSceneCameras chooses cameras with an offset. Level 0 uses L01Cam, L0Cam and L1Cam for its
    /// three sub-steps, and level n from 1 to 11 uses the camera numbered n + 1, so L2Cam belongs
    /// to level 1 and L12Cam to level 11.
    /// </summary>
    [Header("CutScene Cameras")]

    public GameObject L01Cam;
    public GameObject L0Cam;
    public GameObject L1Cam;
    public GameObject L2Cam;
    public GameObject L3Cam;
    public GameObject L4Cam;
    public GameObject L5Cam;
    public GameObject L6Cam;
    public GameObject L7Cam;
    public GameObject L8Cam;
    public GameObject L9Cam;
    public GameObject L10Cam;
    public GameObject L11Cam;
    public GameObject L12Cam;

    /// <summary>
    /// The dialog arrays follow the same offset as the cameras: dialogsL01, dialogsL0 and dialogsL1
    /// are the three level 0 sub-steps, and level n from 1 to 11 shows the array numbered n + 1.
    /// </summary>
    [Header("Dialogs L01")]
    public string[] dialogsL01;
    
    [Header("Dialogs L0")]
    public string[] dialogsL0;

    [Header("Dialogs L1")]
    public string[] dialogsL1;

    [Header("Dialogs L2")]
    public string[] dialogsL2;

    [Header("Dialogs L3")]
    public string[] dialogsL3;

    [Header("Dialogs L4")]
    public string[] dialogsL4;

    [Header("Dialogs L5")]
    public string[] dialogsL5;

    [Header("Dialogs L6")]
    public string[] dialogsL6;    

    [Header("Dialogs L7")]
    public string[] dialogsL7;

    [Header("Dialogs L8")]
    public string[] dialogsL8;

    [Header("Dialogs L9")]
    public string[] dialogsL9;

    [Header("Dialogs L10")]
    public string[] dialogsL10;

    [Header("Dialogs L11")]
    public string[] dialogsL11;

    [Header("Dialogs L12")]
    public string[] dialogsL12;

   

    public Text dialogtxt;
    /// <summary>
    /// Saved level number read in Awake; it picks the level object, the camera, the dialog set and
    /// the StartGamePlay branch.
    /// </summary>
    public int Levelno;
    /// <summary>
    /// Index of the next dialog line. Every dialog coroutine shares it, and it is reset to 0 only
    /// when a level 0 sub-step ends or Awake runs, so two dialog coroutines running at once would
    /// advance the same index.
    /// </summary>
    public int count;
    /// <summary>
    /// Level 0 sub-step, from 0 to 2; it matters only while Levelno is 0 and is advanced by
    /// L01Dialogs and L0Dialogs.
    /// </summary>
    public int level0;

    [Header("FadingImg")]
    public GameObject FadeInImg;
    public GameObject kidnapGirl1;
    public GameObject kidnapGirl2;
    public GameObject kidnapGirl3;
    /// <summary>
    /// Set in Awake only when empty; a destroyed earlier instance tests false under Unity's object
    /// comparison, so the manager of a reloaded scene takes over.
    /// </summary>
    public static CutSceneManager _instance;
    public GameObject Boat1;
    [Header("Level 1 Charaters ")]
    public GameObject FriendGirl;
    [Header("Level 1 Charaters ")]
    public GameObject FriendBoy;
    [Header("Level 1 Charaters ")]
    public GameObject ShooterGirl;

// ===========> Awake <==================
    void Awake()
    {
        // The dialog coroutines wait with WaitForSeconds, which runs on scaled time, so a time
        // scale of 0 carried over from another scene would stall them.
        Time.timeScale = 1f;
        // Defaults to 0 when no "Level" key is saved, which gives the three-step level 0 cut
        // scene.
        Levelno = PlayerPrefs.GetInt("Level", 0);
        count = 0;
        level0 = 0;
        // Only the current level object is switched on here; the others keep whatever active state
        // the scene gives them.
        Levels[Levelno].SetActive(true);
        // Must come after Levelno and level0 are set, since it reads both.
        CutSceneCameras();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        if (!_instance)
        {
            _instance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// For level 0, each sub-step turns the other two level 0 cameras off, so calling this again
    /// after level0 advances hands over cleanly. Other levels only enable their one camera. A
    /// Levelno above 11 enables no camera at all.
    /// </summary>
    public void CutSceneCameras()
    {
        // LEVEL 0 
        if (Levelno == 0 && level0 == 0)
        {
            L01Cam.SetActive(true);
            L0Cam.SetActive(false);
            L1Cam.SetActive(false);
            kidnapGirl1.SetActive(false);
            kidnapGirl2.SetActive(false);               
        }
        if (Levelno == 0 && level0 == 1)
        {
            L01Cam.SetActive(false);
            L0Cam.SetActive(true);
            L1Cam.SetActive(false);
            kidnapGirl1.SetActive(true);
            kidnapGirl2.SetActive(false);
            Boat1.SetActive(false);
            // Needs a CutSceneSounds instance to exist by the time level0 reaches 1.
            CutSceneSounds._instance.updateSound();
        }

        if (Levelno == 0 && level0 == 2)
        {
            L01Cam.SetActive(false);
            L0Cam.SetActive(false);
            L1Cam.SetActive(true);
            kidnapGirl1.SetActive(false);
            kidnapGirl2.SetActive(true);
        }
        // LEVEL 1
        if (Levelno == 1)
        {          
           L2Cam.SetActive(true);  
        }
        //LEVEL 2 
        if (Levelno == 2)
        {      
            L3Cam.SetActive(true);
        }
        //LEVEL 3
        if (Levelno == 3)
        {      
            L4Cam.SetActive(true);
        }
        //LEVEL 4
        if (Levelno == 4)
        {      
            L5Cam.SetActive(true);
        }
        //LEVEL 5
        if (Levelno == 5)
        {       
            L6Cam.SetActive(true);
        }
        //LEVEL 6
        if (Levelno == 6)
        {     
            L7Cam.SetActive(true);
        }
        //LEVEL 7
        if (Levelno == 7)
        {      
            L8Cam.SetActive(true);
        }
        //LEVEL 8
        if (Levelno == 8)
        {       
            L9Cam.SetActive(true);
        }
        //LEVEL 9
        if (Levelno == 9)
        {        
            L10Cam.SetActive(true);
        }
        //LEVEL 10
        if (Levelno == 10)
        {      
            L11Cam.SetActive(true);
        }
        //LEVEL 11
        if (Levelno == 11)
        {     
            L12Cam.SetActive(true);
        }     
    }
    private void Update()
    {
    }
    /// <summary>
    /// Uses the same level-to-array offset as the cameras; for example, Levelno 3 starts L4Dialogs,
    /// which shows dialogsL4. It does not stop a coroutine that is already running, and each level
    /// 0 sub-step needs its own call.
    /// </summary>
    public void PrintDialog()
    {
        // LEVEL -1 
        if (Levelno == 0 && level0 == 0) 
        {
            StartCoroutine(L01Dialogs());
        }

        // LEVEL 0 
        if (Levelno == 0 && level0 == 1)
        {
            StartCoroutine(L0Dialogs());
        }

        if (Levelno == 0 && level0 == 2)
        {
            StartCoroutine(L1Dialogs());
        }

        // LEVEL  1
        if (Levelno == 1) 
        {
            StartCoroutine(L2Dialogs()); 
        }

        //LEVEL 2
        if (Levelno == 2)
        {
            StartCoroutine(L3Dialogs());
        }

        //LEVEL 3
        if (Levelno == 3)
        {
            StartCoroutine(L4Dialogs());
        }

        //LEVEL 4
        if (Levelno == 4)
        {
            StartCoroutine(L5Dialogs());
        }

        // LEVEL 5
        if (Levelno == 5)
        {
            StartCoroutine(L6Dialogs());
        }

        //LEVEL 6
        if (Levelno == 6)
        {
            StartCoroutine(L7Dialogs());
        }

        //LEVEL 7
        if (Levelno == 7)
        {
            StartCoroutine(L8Dialogs());
        }

        //LEVEL 8
        if (Levelno == 8)
        {
            StartCoroutine(L9Dialogs());
        }

        //LEVEL 9
        if (Levelno == 9)
        {
            StartCoroutine(L10Dialogs());
        }

        //LEVEL 10
        if (Levelno == 10)
        {
            StartCoroutine(L11Dialogs());
        }

        //LEVEL 11
        if (Levelno == 11)
        {
            StartCoroutine(L12Dialogs());
        }
    }

    // LEVEL -1 
    public IEnumerator L01Dialogs()
    {
        while (count < dialogsL01.Length)
        {
            dialogtxt.text = dialogsL01[count];
            yield return new WaitForSeconds(3.5f);
            // The second-to-last line is the one with count + 2 == Length. With 5 lines, index 3
            // stays up for 3.5 + 2.8 = 6.3 seconds. An empty array skips the loop and goes
            // straight to the next sub-step.
            if (count + 2 == dialogsL01.Length)
            {
                yield return new WaitForSeconds(2.8f);
            }
            count++;
        }
        // Moves level 0 to its next sub-scene and switches to its camera, like L0Dialogs.
        level0++;
        count = 0;
        CutSceneCameras();
        yield return null;
    }
    // LEVEL 0 
    public IEnumerator L0Dialogs()
    {
        while (count < dialogsL0.Length)
        {
            dialogtxt.text = dialogsL0[count];
            yield return new WaitForSeconds(3.8f);
            // On the second-to-last line it waits 2.5 seconds more and sets startmoving on
            // kidnapGirl1, which must have a KidnapGirlObj, before the last line is shown.
            if (count + 2 == dialogsL0.Length)
            {
                yield return new WaitForSeconds(2.5f);
                kidnapGirl1.GetComponent<KidnapGirlObj>().startmoving = true;
            }
            count++;
        }
        // Advancing to sub-step 2 makes CutSceneCameras switch to L1Cam and swap kidnapGirl1 for
        // kidnapGirl2.
        level0++;
        count = 0;
        CutSceneCameras();
        yield return null;
    }

    /// <summary>
    /// Last level 0 sub-step. It leaves level0 at 2 and count at the array length, so starting it
    /// again shows nothing until Awake resets count.
    /// </summary>
    public IEnumerator L1Dialogs()
    {
        while (count < dialogsL1.Length)
        {
            dialogtxt.text = dialogsL1[count];
            yield return new WaitForSeconds(4.5f);
            if (count + 2 == dialogsL1.Length)
            {
                yield return new WaitForSeconds(1.5f);
                kidnapGirl2.GetComponent<KidnapGirlObj>().startmoving = true;
            }
            count++;
        }      
        yield return null;
    }

    // LEVEL 1
    public IEnumerator L2Dialogs() 
    {
        // From here on, each coroutine shows every line for a fixed time and leaves count at the
        // array length, so each plays only once per loaded scene; restart reloads the scene, and
        // Awake sets count back to 0.
        while (count < dialogsL2.Length)
        {
            dialogtxt.text = dialogsL2[count];
            yield return new WaitForSeconds(4.8f);
            count++;
        }     
        yield return null;
    }

    //LEVEL 2
    public IEnumerator L3Dialogs()
    {
        while (count < dialogsL3.Length)
        {
            dialogtxt.text = dialogsL3[count];
            yield return new WaitForSeconds(3.8f);
            count++;
        }     
        yield return null;
    }

    //LEVEL 3
    public IEnumerator L4Dialogs()
    {
        while (count < dialogsL4.Length)
        {
            dialogtxt.text = dialogsL4[count];
            yield return new WaitForSeconds(5.8f);
            count++;
        }     
        yield return null;
    }

    //LEVEL 4
    public IEnumerator L5Dialogs()
    {
        while (count < dialogsL5.Length)
        {
            dialogtxt.text = dialogsL5[count];
            yield return  new WaitForSeconds(5.8f);
            count++;
        }     
        yield return null;
    }

    //LEVEL 5
    public IEnumerator L6Dialogs()
    {
        while (count < dialogsL6.Length)
        {
            dialogtxt.text = dialogsL6[count];
            yield return new WaitForSeconds(5.8f);
            count++;
        }     
        yield return null;
    }

    //LEVEL 6
    public IEnumerator L7Dialogs() 
    {
        while (count < dialogsL7.Length)
        {
            dialogtxt.text = dialogsL7[count];
            yield return new WaitForSeconds(5.8f);
            count++;
        }     
        yield return null;
    }
    //LEVEL 7
    public IEnumerator L8Dialogs()
    {
        while (count < dialogsL8.Length)
        {
            dialogtxt.text = dialogsL8[count];
            yield return new WaitForSeconds(5.8f);
            count++;
        }     
        yield return null;
    }

    //LEVEL 8
    public IEnumerator L9Dialogs()
    {
        while (count < dialogsL9.Length)
        {
            dialogtxt.text = dialogsL9[count];
            yield return new WaitForSeconds(5.8f);
            count++;
        }     
        yield return null;
    }

    //LEVEL 9
    public IEnumerator L10Dialogs()
    {
        while (count < dialogsL10.Length)
        {
            dialogtxt.text = dialogsL10[count];
            yield return new WaitForSeconds(5.8f);
            count++;
        }
       
        yield return null;
    }

    //LEVEL 10
    public IEnumerator L11Dialogs()
    {
        while (count < dialogsL11.Length)
        {
            dialogtxt.text = dialogsL11[count];
            yield return new WaitForSeconds(5.8f);
            count++;
        }
       
        yield return null;
    }

    //LEVEL 11
    public IEnumerator L12Dialogs()
    {
        while (count < dialogsL12.Length)
        {
            dialogtxt.text = dialogsL12[count];
            yield return new WaitForSeconds(1.2f);
            // Lines here last only 1.2 seconds. On the second-to-last line it waits 1 second more
            // and sets startmoving on kidnapGirl3's KidnapGirlObj.
            if (count + 2 == dialogsL12.Length)
            {
                yield return new WaitForSeconds(1f);
                kidnapGirl3.GetComponent<KidnapGirlObj>().startmoving = true;
            }
            count++;
        }     
        yield return null;
    }

    public void restart()
    {
        // Reloading the scene runs Awake again, which rereads the saved level and resets count and
        // level0.
        SceneManager.LoadScene("CutScene");
    }

// ====> StartGamePlay Button
    public void StartGamePlay()
    {
        Debug.Log("loading fade");
        // Level 0 shows the fade image and loads the gameplay scene after 2 seconds. Levels 5, 8
        // and 11 report a completed level after the same delay. Any other level does nothing here.
        if (Levelno == 0)
        {
            FadeInImg.SetActive(true);
            StartCoroutine(StartGp());
        }
        else if (Levelno == 5||Levelno==8||Levelno==11)
        {
            StartCoroutine(LevelComplete());
        }
        else
            return;
    }

    IEnumerator StartGp()
    {
        // A real-time wait, so it still ends if the time scale is set to 0 in the meantime.
        yield return new WaitForSecondsRealtime(2f);
        SceneManager.LoadScene("Gp_Scene");
        yield return null;
    }

    IEnumerator StartMM()
    {
        yield return new WaitForSecondsRealtime(2f);
        SceneManager.LoadScene("MainMenu");
        yield return null;
    }

    /// <summary>
    /// Sets the path speed on L4Cam, the camera used when Levelno is 4; L4Cam must carry a
    /// CameraPathAnimator.
    /// </summary>
    public void UpdateSpeedL5(float speed)
    {
        L4Cam.GetComponent<CameraPathAnimator>().pathSpeed = speed;
    }
    IEnumerator LevelComplete()
    {
        yield return new WaitForSecondsRealtime(2f);
        // UIManager_GP._instance is read only after the 2 seconds are over, so it has to exist in
        // the scene by then.
        UIManager_GP._instance.LevelCompleteFun();
        yield return null;
    }

    /// <summary>
    /// Each of the three characters needs an Animator, and ShooterGirl also needs a KidnapGirlObj,
    /// or GetComponent returns null and the call throws.
    /// </summary>
    public void Level1Action()
    {
        FriendGirl.GetComponent<Animator>().SetBool("Action", true);
        FriendBoy.GetComponent<Animator>().SetBool("Action", true);
        ShooterGirl.GetComponent<Animator>().SetBool("Action", true);  
        ShooterGirl.GetComponent<KidnapGirlObj>().startmoving = true;
    }
}
