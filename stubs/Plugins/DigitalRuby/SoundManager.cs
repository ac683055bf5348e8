// Stand-in for DigitalRuby's SoundManager: the music and sound volumes, and "managed" playing on an AudioSource, whose volume
// follows them (looping sources keep following when a volume changes). Nothing is heard: only the AudioSource's state is set.
using System.Collections.Generic;
using UnityEngine;

namespace DigitalRuby.SoundManagerNamespace
{
    public static class SoundManager
    {
        private static float m_MusicVolume = 1f;
        private static float m_SoundVolume = 1f;

        // Looping sources with their own volume scale.
        internal static readonly Dictionary<AudioSource, float> m_LoopingMusic = new Dictionary<AudioSource, float>();
        internal static readonly Dictionary<AudioSource, float> m_LoopingSounds = new Dictionary<AudioSource, float>();

        public static float MusicVolume
        {
            get { return m_MusicVolume; }
            set
            {
                m_MusicVolume = value;
                UpdateVolumes(m_LoopingMusic, value);
            }
        }

        public static float SoundVolume
        {
            get { return m_SoundVolume; }
            set
            {
                m_SoundVolume = value;
                UpdateVolumes(m_LoopingSounds, value);
            }
        }

        static void UpdateVolumes(Dictionary<AudioSource, float> p_Sources, float p_Volume)
        {
            foreach (KeyValuePair<AudioSource, float> v_Source in p_Sources)
            {
                if (v_Source.Key != null)
                {
                    v_Source.Key.volume = v_Source.Value * p_Volume;
                }
            }
        }
    }

    public static class SoundManagerExtensions
    {
        // Plays the music in a loop at p_VolumeScale of the music volume (the fade is not heard, so it is not timed).
        public static void PlayLoopingMusicManaged(this AudioSource p_Source, float p_VolumeScale, float p_FadeSeconds, bool p_Persist)
        {
            PlayLooping(p_Source, SoundManager.m_LoopingMusic, p_VolumeScale, SoundManager.MusicVolume);
        }

        public static void PlayLoopingSoundManaged(this AudioSource p_Source, float p_VolumeScale, float p_FadeSeconds)
        {
            PlayLooping(p_Source, SoundManager.m_LoopingSounds, p_VolumeScale, SoundManager.SoundVolume);
        }

        public static void PlayOneShotMusicManaged(this AudioSource p_Source, AudioClip p_Clip)
        {
            p_Source.PlayOneShot(p_Clip, SoundManager.MusicVolume);
        }

        public static void PlayOneShotSoundManaged(this AudioSource p_Source, AudioClip p_Clip)
        {
            p_Source.PlayOneShot(p_Clip, SoundManager.SoundVolume);
        }

        public static void PlaySoundManaged(this AudioSource p_Source)
        {
            p_Source.volume = SoundManager.SoundVolume;
            p_Source.Play();
        }

        public static void StopLoopingMusicManaged(this AudioSource p_Source)
        {
            StopLooping(p_Source, SoundManager.m_LoopingMusic);
        }

        public static void StopLoopingSoundManaged(this AudioSource p_Source)
        {
            StopLooping(p_Source, SoundManager.m_LoopingSounds);
        }

        static void PlayLooping(AudioSource p_Source, Dictionary<AudioSource, float> p_Looping, float p_VolumeScale, float p_Volume)
        {
            p_Looping[p_Source] = p_VolumeScale;
            p_Source.loop = true;
            p_Source.volume = p_VolumeScale * p_Volume;
            p_Source.Play();
        }

        static void StopLooping(AudioSource p_Source, Dictionary<AudioSource, float> p_Looping)
        {
            p_Looping.Remove(p_Source);
            p_Source.loop = false;
            p_Source.Stop();
        }
    }
}
