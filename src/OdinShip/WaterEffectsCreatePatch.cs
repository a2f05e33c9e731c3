/*
 * Suppresses effects spawned under a swimming or in-water humanoid while it stands inside a
 * trigger box collider on an object named EffectTriggerOff.
 */
using HarmonyLib;
using UnityEngine;

namespace OdinShip;

[HarmonyPatch(typeof(EffectList), nameof(EffectList.Create),
    new[] { typeof(Vector3), typeof(Quaternion), typeof(Transform), typeof(float), typeof(int), typeof(ZDOID) })]
public static class WaterEffectsCreatePatch
{
    static bool Prefix(
        ref GameObject[] __result,
        EffectList __instance,
        Vector3 basePos,
        Quaternion baseRot,
        Transform baseParent, float scale, int variant)
    {
        // Effects with no parent are never suppressed.
        if (baseParent != null)
        {
            Humanoid humanoid = baseParent.GetComponentInParent<Humanoid>();
            if (humanoid != null)
            {
                if (humanoid.IsSwimming() ||
                    humanoid.InWater())
                {
                    // A 0.1 radius sphere at the humanoid's position only catches colliders that
                    // contain or touch that point.
                    var colliders = Physics.OverlapSphere(humanoid.transform.position, 0.1f);
                    foreach (var item in colliders)
                    {
                        if (item.gameObject.name == "EffectTriggerOff")
                        {
                            if (item is BoxCollider volume)
                            {
                                if (volume.isTrigger)
                                {
                                    // Returning false skips the original Create, and the empty
                                    // array gives callers a non-null result with no spawned
                                    // objects.
                                    __result = new GameObject[0];
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
        }

        return true;
    }
}
