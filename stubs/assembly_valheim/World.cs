// Stand-in for the game's effects, camera and audio managers (nothing is rendered or played).
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// EffectList.Create makes empty GameObjects named after each enabled, non-null effect prefab,
/// placed at the given position and rotation. The camera and music updates do nothing, and each
/// manager's Awake sets its static instance.
/// </summary>
public class EffectList
{
    public class EffectData
    {
        public GameObject m_prefab;
        public bool m_enabled = true;
    }

    public EffectData[] m_effectPrefabs = new EffectData[0];

    /// <summary>Creates a copy of each enabled effect prefab at the position.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public GameObject[] Create(Vector3 basePos, Quaternion baseRot, Transform baseParent = null, float scale = 1f,
        int variant = -1, ZDOID spawnedBy = default) =>
        m_effectPrefabs.Where(effect => effect.m_enabled && effect.m_prefab != null).Select(effect =>
        {
            var created = new GameObject(effect.m_prefab.name + "(Clone)");
            created.transform.position = basePos;
            created.transform.rotation = baseRot;
            return created;
        }).ToArray();
}

public class GameCamera : MonoBehaviour
{
    public static GameCamera instance;

    public float m_maxDistanceBoat = 6f;

    private void Awake() => instance = this;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateCamera(float dt)
    {
    }
}

public class MusicMan : MonoBehaviour
{
    public class NamedMusic
    {
        public string m_name = "";
        public AudioClip[] m_clips = new AudioClip[0];
        public float m_volume = 1f;
        public bool m_enabled = true;
    }

    public static MusicMan instance;

    public List<NamedMusic> m_music = new List<NamedMusic>();
    private NamedMusic m_currentMusic;

    private void Awake() => instance = this;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateMusic(float dt)
    {
    }
}

public class AudioMan : MonoBehaviour
{
    public static AudioMan instance;

    public AudioMixer m_masterMixer = new AudioMixer("Master", "SFX", "Music", "Ambient");

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake() => instance = this;
}
