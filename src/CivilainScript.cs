/*
 * Tracks a civilian's health; once damage brings it to zero or below, it removes the Animator and,
 * two real-time seconds later, triggers the level-fail UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CivilainScript : MonoBehaviour {

    public float health;
    bool isdead;
    private Animator anim;
    // Use this for initialization
    void Start () {
        
        anim = GetComponent<Animator>();

    }
	
	// Update is called once per frame
	void Update () {

        // The isdead flag stops this from running again on later frames while health stays at or
        // below zero.
        if(health <= 0 && !isdead) {
            Destroy(anim);
            StartCoroutine(LevelFail());
            isdead = true;
        }
		
	}

    public void Damage(float damage)
    {
        Debug.Log("Damage eCAR");
        health = health - damage;
    }
    IEnumerator LevelFail()
    {
        // The real-time wait still finishes if Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(2f);
       
           
        UIManager_GP._instance.LevelFailFun();
        yield return null;
    }
}
