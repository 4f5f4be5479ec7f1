using UnityEngine;

/// <summary>
/// Plays a clip from Resources/Sounds once, through an AudioSource of its own.
/// </summary>
public static class SoundPlayer
{
    private static AudioSource source;

    public static void PlaySound(string name)
    {
        // A new level destroys the old source, which then compares equal to null.
        if (source == null)
        {
            source = new GameObject("SoundPlayer").AddComponent<AudioSource>();
        }

        source.PlayOneShot(Resources.Load("Sounds/" + name) as AudioClip);
    }
}
