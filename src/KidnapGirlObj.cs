using UnityEngine;

/// <summary>
/// A cut-scene character that, once startmoving is set, walks to its target point and stops there.
/// </summary>
public class KidnapGirlObj : MonoBehaviour
{
    public bool startmoving;
    public Transform target;
    public float speed;

    void Update()
    {
        if (startmoving)
        {
            transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
        }
    }
}
