/*
 * Handles a shootable target. Damage lowers its health, and the next Update with health at or
 * below zero runs the death branch once. A breakable target swaps to a detached broken version and
 * blasts its pieces apart. A non-target triggers the game manager's fail routine, and a real
 * target reports its destruction. Optional behaviours make a target blink in and out of existence
 * or fly toward its first child.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TargetProperties : MonoBehaviour {

    /// <summary>
    /// Set once death is handled, so the death branch never repeats, and damage, flight and
    /// blinking stop.
    /// </summary>
    bool isdead=false;
    public float health;
    public float TotalHealth;

    public AudioSource audioSource;

    [Header("SoundsClips")]
    public AudioClip DestroySound;

    //Connect object Container
    public GameObject BrokenTarget;
    /// <summary>
    /// The radius and power values feed AddExplosionForce on each piece of the broken target.
    /// </summary>
    public float radius = 5.0f;
    
    public float power = 10.0f;

    public bool isbreakable;
    public bool isFlyable;
    public bool Invisible;
    public bool isNotTarget;

    public float invisibleTimeOn;
    public float invisibleTimeOff;

    public bool isSphereCollider;

    public float FlySpeed;

    // Use this for initialization
    void Start () {

        audioSource = GetComponent<AudioSource> ();
        if (Invisible) {
            StartCoroutine (InvisibleObjects ());
        }
		
	}

    /// <summary>
    /// While hidden, the collider is destroyed so shots cannot hit it, and a new one is added on
    /// reappearing. isdead is checked again after the visible wait so that a dead target is not
    /// restored.
    /// </summary>
    IEnumerator InvisibleObjects()
    {
        while (!isdead) {
            //Off
            yield return new WaitForSeconds(invisibleTimeOff);
            GetComponent<MeshRenderer>().enabled = false;
            if (isSphereCollider) {
                Destroy(GetComponent<SphereCollider>());
            } else {
                Destroy(GetComponent<MeshCollider>());
            }
                        
                
            //On
            yield return new WaitForSeconds(invisibleTimeOn);
            if (isdead) yield break;
            GetComponent<MeshRenderer>().enabled = true;

            if (isSphereCollider) {
                gameObject.AddComponent<SphereCollider>();
            } else {
                gameObject.AddComponent<MeshCollider>();
            }
                   

        }
        
    }



	// Update is called once per frame
	void Update () {
        // Because isdead is set at the end of this block, it runs on only one frame.
        if (health <= 0 && !isdead)
        {
            Debug.Log("destroyed ");
            GetComponent<MeshRenderer>().enabled=false;
            if (isbreakable) {
                transform.GetChild(0).gameObject.SetActive(false);

                // Dettach the container from the Target 
                BrokenTarget.transform.parent = null;

                // Activate Broken Target 
                BrokenTarget.SetActive(true);

                // Activate effects
                AddEffect();
            }
            // A non-target stays in the scene hidden and without a collider. A real target is
            // removed after 0.5 seconds.
            if (isNotTarget)
            {
                Debug.Log("IsNotTarget");

                StartCoroutine(GameManager._instance.Fail());
                GetComponent<MeshRenderer>().enabled = false;

                if (isSphereCollider)
                {
                    Destroy(GetComponent<SphereCollider>());
                }
                else
                {
                    Destroy(GetComponent<MeshCollider>());
                }

            }
            else
            {
                GameManager._instance.OnTargetDestroys();
                Destroy(gameObject,0.5f);
            }

            isdead = true;
            

        }

        if (!isdead && isFlyable )
        {
            float step = FlySpeed * Time.deltaTime;
            // With FlySpeed 3 at 60 fps, step is 0.05, so the target moves at most 0.05 units
            // toward its first child each frame.
            transform.position = Vector3.MoveTowards(transform.position, transform.GetChild(0).position, step);


        }
        
    }

    public void Damage(float damage)
    {
        if (!isdead)
        {
            // Health is not clamped and can go negative. Death is handled in the next Update.
            health = health - damage;
            audioSource.PlayOneShot(DestroySound,1.0f);

        }
    }

    void AddEffect()
    {
        // Find Rigidbody and add effect
        Transform[] allChildren = BrokenTarget.transform.GetComponentsInChildren<Transform>();

        // GetComponentsInChildren also returns BrokenTarget's own transform, so a Rigidbody on the
        // container is pushed as well.
        foreach (Transform child in allChildren)
        {
            Rigidbody rb = child.GetComponent<Rigidbody>();
            if (rb != null)
            {
                // BrokenTarget was unparented before this call, so its localPosition equals its
                // world position and serves as the blast centre. The 3.0 is the upwards modifier.
                rb.AddExplosionForce(power, BrokenTarget.transform.localPosition, radius, 3.0f);
            }
        }
    }
}
