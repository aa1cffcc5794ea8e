/*
 * Keeps one sound player across scenes. Effects go through PlayOneShot on efxSource, so clips can
 * overlap.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
    public static SoundManager instance = null;
    public AudioSource musicSource;
    public AudioSource efxSource;

    void Awake ()
    {
        if (instance == null) 
        {
            instance = this;
        } 
        else 
        {
            Destroy (gameObject);
        }

        DontDestroyOnLoad (gameObject);
    }


    public void PlayEfx (AudioClip clip)
    {
        efxSource.PlayOneShot (clip);
    }
}
