using UnityEngine;

/// <summary>
/// A character's face and voice.
/// </summary>
public class face : MonoBehaviour
{
    /// <summary>
    /// Plays the voice clip voice/name and returns its length in seconds; 0 when there is no such
    /// clip.
    /// </summary>
    public float girlBroadcast(string name)
    {
        AudioClip clip = Resources.Load<AudioClip>("voice/" + name);
        if (clip == null)
        {
            return 0f;
        }
        AudioSource source = GetComponent<AudioSource>();
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
        }
        // A new line cuts off the one still playing.
        source.clip = clip;
        source.Play();
        return clip.length;
    }
}
