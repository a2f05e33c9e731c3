/*
 * Rewrites Turret.Awake so that its GetComponent<ZNetView>() calls go through RetZNV. Turrets
 * whose object name is in Names then take the network view from a parent, such as the ship they
 * sit on. Every other turret keeps using its own component.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using HarmonyLib;
using UnityEngine;
using Object = UnityEngine.Object;

namespace OdinShip;

[HarmonyPatch(typeof(Turret), "Awake")]
internal static class Turret_Awake_Patch
{
    // Use de prefab -> nó exato que tem o ZNetView
    private static readonly HashSet<string> Names = new HashSet<string>
    {
        "warshipturret",
        "skuldelevturret",
        "caravelturret",
        "tauruswarshipturret"
    };
    
    /// <summary>
    /// Matching is exact and case-sensitive on the object name as it stands.
    /// </summary>
    private static ZNetView RetZNV(Turret turret)
    {
        // Se for uma ship para as armas 
        return Names.Contains(turret.name)
            ? turret.GetComponentInParent<ZNetView>()     // ship
            : turret.GetComponent<ZNetView>();            // default
    }
    
    [HarmonyTranspiler]
    private static IEnumerable<CodeInstruction> FixShip(
        IEnumerable<CodeInstruction> code)
    {
        MethodInfo helper = AccessTools.Method(
            typeof(Turret_Awake_Patch), nameof(Turret_Awake_Patch.RetZNV));

        // Método original
        MethodInfo original =
            AccessTools.Method(typeof(Component), "GetComponent")
                .MakeGenericMethod(typeof(ZNetView));

        foreach (CodeInstruction instr in code)
        {
            // Only plain call instructions to the closed generic GetComponent<ZNetView> are
            // replaced. The turret already on the stack becomes RetZNV's argument, so the stack
            // shape is unchanged.
            if (instr.opcode == OpCodes.Call &&
                instr.operand is MethodInfo calledMethod &&
                calledMethod == original)
            {
                yield return new CodeInstruction(OpCodes.Call, helper);
            }
            else
            {
                yield return instr;
            }
        }
    }
}
