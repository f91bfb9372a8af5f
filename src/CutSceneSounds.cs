using UnityEngine;

/// <summary>
/// The cut scene's sound: updateSound switches to the next clip and plays it.
/// </summary>
public class CutSceneSounds : MonoBehaviour
{
    public static CutSceneSounds _instance;
    public AudioClip[] clips;
    public AudioSource audioSource;
    int clipIndex;

    void Awake()
    {
        if (!_instance)
        {
            _instance = this;
        }
    }

    public void updateSound()
    {
        clipIndex = (clipIndex + 1) % clips.Length;
        audioSource.clip = clips[clipIndex];
        audioSource.Play();
    }
}
