/*
 * Plays a sound effect by name as a new clip at the origin.
 */
using UnityEngine;

public static class SoundEffector
{
    public static void Play(string name)
    {
        AudioSource.PlayClipAtPoint(new AudioClip { name = name }, Vector3.zero);
    }
}
