/*
 * Plays an assigned clip each time the pooled object is enabled, then returns the object to
 * SimplePool once playback stops.
 */
using UnityEngine;

public class SoundClip : MonoBehaviour
{

    public AudioClip mAudioClip;
    private AudioSource mAudio;
    private int mSoundCount;

    // Use this for initialization
    void Awake()
    {
        mAudio = GetComponent<AudioSource>();
        if (mAudio == null)
        {
            mAudio = this.gameObject.AddComponent<AudioSource>();
        }
        // Playback is started only from OnEnable, so each reuse from the pool plays the clip once.
        mAudio.playOnAwake = false;
        mAudio.clip = mAudioClip;
    }

    // Update is called once per frame
    void Update()
    {
        if (!mAudio.isPlaying)
        {
            SimplePool.Despawn(this.gameObject);
        }
    }

    void OnEnable()
    {
        if (mAudio.clip)
        {
            mAudio.Play();
        }
    }
}
