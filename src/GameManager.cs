using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the chosen level of the gameplay scene: turns it on, counts its destroyed targets and
/// completes the level once all of them are down.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager _instance;
    public GameObject[] Levels;
    int targetsCount;
    int destroyedCount;

    void Awake()
    {
        if (!_instance)
        {
            _instance = this;
        }
        Levels[PlayerPrefs.GetInt("Level", 0)].SetActive(true);
    }

    void Start()
    {
        // Forbidden targets are never counted.
        foreach (TargetProperties t in FindObjectsOfType<TargetProperties>())
        {
            if (!t.isNotTarget)
            {
                targetsCount++;
            }
        }
    }

    public void OnTargetDestroys()
    {
        destroyedCount++;
        if (destroyedCount == targetsCount)
        {
            UIManager_GP._instance.LevelCompleteFun();
        }
    }

    public IEnumerator Fail()
    {
        yield return new WaitForSecondsRealtime(2f);
        UIManager_GP._instance.LevelFailFun();
        yield return null;
    }
}
