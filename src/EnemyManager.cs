using UnityEngine;

/// <summary>
/// Counts the guards killed in the level; all of them dead completes it, and the head guard's death
/// goes on to the level's cut scene.
/// </summary>
public class EnemyManager : MonoBehaviour
{
    public static EnemyManager _instance;
    int guardsCount;
    int killedCount;

    void Awake()
    {
        if (!_instance)
        {
            _instance = this;
        }
    }

    void Start()
    {
        guardsCount = FindObjectsOfType<EnemyGuardAI>().Length;
    }

    public void Enemykilled()
    {
        killedCount++;
        if (killedCount == guardsCount)
        {
            UIManager_GP._instance.LevelCompleteFun();
        }
    }

    public void Headkilled()
    {
        StartCoroutine(UIManager_GP._instance.StartCutScene());
    }
}
