using UnityEngine;

/// <summary>
/// The player's health: guards send Damage, and reaching zero places a DeadPlayer, which fails the
/// level.
/// </summary>
public class playercontroller : MonoBehaviour
{
    public static playercontroller _instance;
    public float hitpoints = 1000;
    bool isdead;

    void Awake()
    {
        if (!_instance)
        {
            _instance = this;
        }
    }

    public void Damage(float damage)
    {
        hitpoints -= damage;
        if (hitpoints <= 0 && !isdead)
        {
            isdead = true;
            gameObject.AddComponent<DeadPlayer>();
        }
    }
}
