/*
 * Fades an AudioSource's volume linearly between the level it had when the action was built and a
 * target level. Start writes ratio 0 at once, and each Update writes the blended volume.
 */
using UnityEngine;

/// <summary>
/// 声音渐变
/// </summary>
public class ActionAudioFade : ActionInterval
{
    private AudioSource m_Audio;
    private float m_StartVolume;
    private float m_EndVolume;

    public ActionAudioFade(float duration, AudioSource audio, float volume)
        : base(duration)
    {
        m_Audio = audio;
        // audio must be non-null here, because its volume is read at construction even though
        // Update checks for null later.
        m_StartVolume = audio.volume;
        m_EndVolume = volume;
    }

    public override void Start()
    {
        base.Start();

        Update(0);
    }

    public override void Update(float ratio)
    {
        if (m_Audio != null)
        {
            m_Audio.volume = (1 - ratio) * m_StartVolume + ratio * m_EndVolume;
        }
    }
}
