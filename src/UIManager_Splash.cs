using UnityEngine;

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
    }

    // Update is called once per frame
    void Update()
    {

    }
}
