/*
 * Starts this object's AudioSource four seconds after Start, unless it is already playing.
 */
using UnityEngine;

public class SoundPlay : MonoBehaviour
{

    [SerializeField]
    public AudioSource BackMusic;
    void Start()
    {
        // Replaces any inspector-assigned source with the one on this GameObject.
        BackMusic = GetComponent<AudioSource>();
        Invoke("Play", 4f);
    }

    void Play()
    {
        if (!BackMusic.isPlaying)
            BackMusic.Play();
    }
}
