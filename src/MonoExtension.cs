using UnityEngine;

/// <summary>
/// Lets any MonoBehaviour play a sound on its own GameObject through SoundMgr.
/// </summary>
public static class MonoExtension
{
    /// <summary>
    /// Will Play a sound attached to the game object of the given MonoBehaviour
    /// </summary>
    public static AudioSource PlaySound(this MonoBehaviour _mono, string _sound, float _vol = 1.0f, bool _repeat=false)
    {
        // Volume defaults to full and looping defaults to off.
        return SoundMgr.PlaySound(_sound, _mono.gameObject, _vol, _repeat);
    }

    public static AudioSource PlaySound(this MonoBehaviour _mono, AudioClip _sound, float _vol = 1.0f, bool _repeat = false)
    {
        return SoundMgr.PlaySound(_sound, _mono.gameObject, _vol, _repeat);
    }
}
