/*
 * Serializable settings for one audio clip: name, volume, pitch, loop flag and runtime source.
 */
using UnityEngine;
using UnityEngine.Audio;
[System.Serializable]
public class Sound
{

    public string name;

    public AudioClip clip;

    [Range(0f, 1f)]
    public float volume;
    [Range(0f, 1f)]
    public float pitch;

    [HideInInspector]
    public AudioSource source;
    public bool loop;

}
