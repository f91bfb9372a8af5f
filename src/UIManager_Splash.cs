using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Splash screen setup: clears the flag that would send the main menu straight to level selection.
/// </summary>
public class UIManager_Splash : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        PlayerPrefs.SetInt("IsNext", 0);
        PlayerPrefs.Save();
        StartCoroutine(StartMM());
    }

    IEnumerator StartMM()
    {
        yield return new WaitForSecondsRealtime(2f);
        SceneManager.LoadScene("MainMenu");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
