/*
 * Mutes or unmutes the music source, and plays a clip once on one of the sources, with the group
 * and clip enum values serving as array indexes.
 */
using UnityEngine;

public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
    public AudioSource _bgmSource = null;
    // One source a AUDIOMIXERGROUP, one clip a AUDIOCLIP.
    public AudioSource[] _sources = null;
    public AudioClip[] _clips = null;

    public void SwitchBgm(bool value)
    {
        _bgmSource.mute = !value;
    }

    public void PlayOneShotDefaultSource(AUDIOMIXERGROUP group, AUDIOCLIP clip)
    {
        _sources[(int)group].PlayOneShot(_clips[(int)clip]);
    }
}
