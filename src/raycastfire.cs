using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The player's gun on his camera: the gun chosen in the shop sets the range and damage, and each
/// shot damages what it hits and alerts every guard through ShootingEvent.
/// </summary>
public class raycastfire : MonoBehaviour
{
    public static raycastfire _instance;
    public UnityEvent ShootingEvent = new UnityEvent();
    // Indexed by the shop's GunIndex, so the order must match the shop's weapons.
    public GameObject[] guns;
    float range;
    float damage;

    void Awake()
    {
        if (!_instance)
        {
            _instance = this;
        }
    }

    void Start()
    {
        WeaponProperty gun = guns[PlayerPrefs.GetInt("GunIndex", 0)].GetComponent<WeaponProperty>();
        gun.gameObject.SetActive(true);
        range = gun.Range;
        damage = gun.intensity;
    }

    // Fire button
    public void Fire()
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit, range))
        {
            hit.collider.SendMessage("Damage", damage);
        }
        ShootingEvent.Invoke();
    }
}
