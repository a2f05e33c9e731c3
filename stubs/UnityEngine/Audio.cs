// Stand-in for Unity's audio: clips, sources and mixer groups (no sound is played).
using System.Linq;

namespace UnityEngine
{
    public enum AudioType
    {
        OGGVORBIS = 14
    }

    public class AudioClip : Object
    {
        public int samples { get; private set; }

        public int channels { get; private set; }

        public int frequency { get; private set; }

        public float length => samples / (float)frequency;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
    }

    public class AudioSource : Component
    {
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly AudioMixerGroup[] m_groups;

        /// <summary>Mixers are assets in Unity; the game stand-in builds its own with named groups.</summary>
        public AudioMixer(string name, params string[] groups)
        {
            this.name = name;
            m_groups = groups.Select(g => new AudioMixerGroup { name = g }).ToArray();
        }

        public AudioMixerGroup[] FindMatchingGroups(string subPath) => m_groups.Where(g => g.name.StartsWith(subPath)).ToArray();
    }

    public class AudioMixerGroup : Object
    {
    }
}
