using HarmonyLib;
using UnityEngine;

namespace OdinShip;

[HarmonyPatch(typeof(Ship))]
public class ShipPatches
{

    /// <summary>
    /// Postfix, so this force is added on top of what the original update applied in the same
    /// physics step.
    /// </summary>
    [HarmonyPostfix]
    [HarmonyPatch("CustomFixedUpdate")]
    private static void CustomFixedUpdate(Ship __instance)
    {
        bool isDoubleRowingCanoe = __instance.name.Contains("DoubleRowingCanoe");
        bool isRowingCanoe       = __instance.name.Contains("RowingCanoe");

        // Only processa se for barco de remo
        if (!isDoubleRowingCanoe && !isRowingCanoe) return;

        // Verifica se há alguém a bordo
        if (!__instance.HasPlayerOnboard())
            return;

        // “Pseudo-velocidade” que será usada pra calcular o backwardForce
        float pseudoRemoSpeed = 0f;
        // Any other speed setting hits the default return, so no force is applied.
        var   speedSetting    = __instance.GetSpeedSetting();

        // Se estiver na configuração "Full", pseudoRemoSpeed = 1.5
        // Se "Half", 1.4
        // Se "Slow", 1f
        // Senão não faz nada
        switch (speedSetting)
        {
            case Ship.Speed.Full:
                pseudoRemoSpeed = 1.5f;
                break;
            case Ship.Speed.Half:
                pseudoRemoSpeed = 1.4f;
                break;
            case Ship.Speed.Slow:
                pseudoRemoSpeed = 1f;
                break;
            default:
                return;
        }


        // Cálculos iguais ao método original,
        // mas usando pseudoRemoSpeed em lugar de __instance.m_speed
        Vector3 backwardForceAt = __instance.transform.position
                                  + __instance.transform.forward * __instance.m_stearForceOffset;

        // Factor is 1 - |pseudoRemoSpeed|: Full gives -0.5, Half -0.4, Slow 0. The negated forward
        // times a negative factor points along transform.forward, and Slow adds no force at all.
        var backwardForce
            = -__instance.transform.forward
              * __instance.m_backwardForce
              * (1f - Mathf.Abs(pseudoRemoSpeed));

        // Aplica a força de “ré”
        __instance.m_body.AddForceAtPosition(
            backwardForce * Time.fixedDeltaTime,
            backwardForceAt,
            ForceMode.VelocityChange
        );
    }
}
