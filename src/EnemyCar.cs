/*
 * Keeps an enemy car's health, which Damage lowers. On the first Update with health at or below
 * zero, it increments the shared car counter, spawns the wreck prefab at the car's pose, pushes
 * that wreck up with a force of 50000 and destroys this car.
 */
using UnityEngine;

public class EnemyCar : MonoBehaviour
{
    public GameObject distroyedcar;
    public float health;
    bool isdistroyed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (health <= 0f &&!isdistroyed)
        {
            CarsCounter._instance.counter++;
            GameObject trashh=Instantiate(distroyedcar, transform.position, transform.rotation);
            Rigidbody rbb=trashh.transform.GetComponent<Rigidbody>();
            rbb.AddForce(Vector3.up*50000);
            Destroy(gameObject);
            isdistroyed = true;
        }
    }

    public void Damage(float damage)
    { 
        Debug.Log("Damage eCAR");
        health -= damage;
    }
}
