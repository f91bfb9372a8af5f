using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Placed when the player dies: waits two realtime seconds and then shows the level-fail screen.
/// </summary>
public class DeadPlayer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Fail());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator Fail()
    {
        // Realtime, so the delay still ends while the game is paused.
        yield return new WaitForSecondsRealtime(2f);
        UIManager_GP._instance.LevelFailFun();
        yield return null;
    }
}
