/*
 * Exposes the AudioSource on the same GameObject so SoundManager can play and stop it; _type is
 * serialized but not read in this class.
 */
using UnityEngine;

public class SoundEffect : MonoBehaviour
{
    private AudioSource _sound;
    public AudioSource Sound
    {
        get
        {
            return _sound;
        }
    }

    #region Enum
    private enum SoundType
    {
        Effect,
        Bg,
    }
    #endregion

    [SerializeField]
    private SoundType _type;

    private void Awake()
    {
        _sound = GetComponent<AudioSource>();
    }
}
