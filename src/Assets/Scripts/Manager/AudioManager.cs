/*
 * Shared sound player: Start publishes the instance, and each PlayMusic call replaces the clip on
 * one AudioSource, so a new sound cuts off the old one.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance
    {
        get { return _instance; }
    }


    private static AudioManager _instance;

    public AudioSource audiosource;
    public float minPitch = 0.8f;
    public float maxPitch = 1.2f;
    private void Start()
    {
        _instance = this;
        audiosource = GetComponent<AudioSource>();
    }
    public void PlayMusic(params AudioClip[] clips)
    {
        // Pitch is drawn between minPitch and maxPitch, 0.8 to 1.2 by default.
        float randompitch = Random.Range(minPitch, maxPitch);
        // Only the first clip is played, and a call with no clips throws.
        var clip = clips[0];
        //设置音量
        audiosource.volume = 1;
        audiosource.clip = clip;
        audiosource.pitch = randompitch;
        audiosource.Play();
    }
}
