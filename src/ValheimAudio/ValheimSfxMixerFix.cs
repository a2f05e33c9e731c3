using System.Collections.Generic;
using System.Linq;
using BepInEx;
using HarmonyLib;
using UnityEngine;

namespace ValheimAudio;

/// <summary>
/// Sounds in a plugin's own asset bundles carry no mixer group of the game, so the game's SFX volume
/// would not reach them. Once the game's audio is up, this routes every AudioSource on the prefabs of the
/// bundles that the plugin's assembly embeds through the game's SFX mixer group.
/// </summary>
public static class ValheimSfxMixerFix
{
    private static readonly HashSet<string> BundleNames = new HashSet<string>();
    private static Harmony _harmony;

    /// <summary>
    /// Call before the bundles are loaded; they are routed when AudioMan wakes.
    /// </summary>
    public static void RouteEmbeddedBundlesToSfx(BaseUnityPlugin plugin)
    {
        BundleNames.UnionWith(plugin.GetType().Assembly.GetManifestResourceNames());
        if (_harmony != null) return;

        _harmony = new Harmony(typeof(ValheimSfxMixerFix).FullName);
        _harmony.Patch(AccessTools.Method(typeof(AudioMan), "Awake"),
            postfix: new HarmonyMethod(typeof(ValheimSfxMixerFix), nameof(AudioMan_Awake_Postfix)));
    }

    private static void AudioMan_Awake_Postfix(AudioMan __instance)
    {
        var sfx = __instance.m_masterMixer.FindMatchingGroups("SFX").FirstOrDefault();
        foreach (var bundle in AssetBundle.GetAllLoadedAssetBundles().Where(b => BundleNames.Contains(b.name)))
        {
            foreach (var prefab in bundle.LoadAllAssets<GameObject>())
            {
                foreach (var source in prefab.GetComponentsInChildren<AudioSource>(true))
                {
                    source.outputAudioMixerGroup = sfx;
                }
            }
        }
    }
}
