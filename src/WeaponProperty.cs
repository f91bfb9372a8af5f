using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Shop data for one weapon; Price is what AddtoCart charges, and the other fields fill the stat
/// texts.
/// </summary>
public class WeaponProperty : MonoBehaviour
{
    #region property
    [Header ("properties")]
    public string Name;
    public int Price;
    public float Range;
    public float intensity;
    public float Rounds;
    public bool isUnlock;
    #endregion
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
