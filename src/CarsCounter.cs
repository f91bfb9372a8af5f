using UnityEngine;

/// <summary>
/// Counts the enemy cars destroyed in the level; EnemyCar raises counter, and all of them destroyed
/// completes the level.
/// </summary>
public class CarsCounter : MonoBehaviour
{
    public static CarsCounter _instance;
    public int counter;
    int carsCount;

    void Awake()
    {
        if (!_instance)
        {
            _instance = this;
        }
    }

    void Start()
    {
        carsCount = FindObjectsOfType<EnemyCar>().Length;
    }

    void Update()
    {
        if (carsCount > 0 && counter == carsCount)
        {
            UIManager_GP._instance.LevelCompleteFun();
            enabled = false;
        }
    }
}
