using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HarmonyLib;
using UnityEngine;

namespace OdinShip;

[HarmonyPatch]
public static class TurretModePatch
{
    private const string TurretModeKey = "odinship_turret_mode";
    
    // Nomes de prefab que consideramos customizados:
    private static readonly HashSet<string>
        CustomTurretNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "warshipturret",
            "skuldelevturret",
            "caravelturret",
            "tauruswarshipturret"
        };

    /// <summary>
    /// Strips "(Clone)" and ignores case, so spawned copies of the listed prefabs match.
    /// </summary>
    private static bool IsCustomTurret(Turret turret)
    {
        if (turret == null) return false;

        var rawName = turret.name?.Replace("(Clone)", "")
                            .Trim();
        return !string.IsNullOrEmpty(rawName) &&
               CustomTurretNames.Contains(rawName);
    }

    // -------------------------------
    // 1) Remove “Trophy” de GetHoverText
    // -------------------------------
    [HarmonyPatch(typeof(Turret), "GetHoverText")]
    [HarmonyPostfix]
    public static void Turret_GetHoverText_Postfix(Turret __instance, ref string __result)
    {
        if (!IsCustomTurret(__instance)) return;

        if (__result.Contains("$piece_turret_target_trophy"))
        {
            var lines = new List<string>((__result ?? "").Split('\n'));
            lines.RemoveAll(line => line.Contains("$piece_turret_target_trophy"));
            __result = string.Join("\n", lines).TrimEnd();
        }


        var sb = new StringBuilder(__result ?? "");

        // Lógica de exibir o modo atual
        var nview = __instance.GetComponentInParent<ZNetView>();
        if (nview != null && nview.IsValid())
        {
            // Ler valor do ZDO
            var currentMode = (TurretMode)nview.GetZDO().GetInt(TurretModeKey, (int)TurretMode.Off);

            // Escolha a string de display
            var modeText = "Off";
            // Any stored value other than the two attack modes shows as "Off".
            if (currentMode == TurretMode.CreaturesOnly)
                modeText = "Attack Creatures";
            if (currentMode == TurretMode.CreaturesAndPlayers)
                modeText = "Attack Creatures and Players";

            sb.Append("\n" + $"<b>Mode: <color=yellow>{modeText}</color></b>");
            // Acrescenta uma dica de que, com “T”, o jogador pode alternar o modo
            sb.Append("\n" + $"[<color=yellow><b>T</b></color>] Switch mode");
        }

        // Localize runs last so $ tokens in both original and appended lines get translated.
        __result = Localization.instance.Localize(sb.ToString());
    }

    // -------------------------------
    // 2) Intercepta a tecla “T” enquanto o jogador olha para este Turret
    // -------------------------------
    [HarmonyPatch(typeof(Player), "Update")]
    [HarmonyPostfix]
    public static void Player_Update_Postfix(Player __instance)
    {
        if (__instance != Player.m_localPlayer ||
            Chat.instance.HasFocus() ||
            Menu.IsVisible() ||
            Console.IsVisible() ||
            InventoryGui.IsVisible()) return;

        if (Input.GetKeyDown(KeyCode.T))
        {
            var hoverObj = __instance.GetHoverObject();
            if (hoverObj == null) return;

            // Verificar se é um Turret custom
            var turret = hoverObj.GetComponentInParent<Turret>();
            if (!IsCustomTurret(turret)) return;

            // Obter nview e checar dono
            var nview = turret.GetComponentInParent<ZNetView>();
            // Only the ZDO owner may change the mode.
            if (nview == null || !nview.IsValid() || !nview.IsOwner()) return;

            // Ciclar o valor de TurretMode (0,1,2 → depois volta a 0)
            var currentMode = nview.GetZDO().GetInt(TurretModeKey, (int)TurretMode.Off);
            // Cycles the stored int 0 → 1 → 2 → 0; for example (2 + 1) % 3 = 0.
            var newMode     = (currentMode + 1) % 3; // se 3 virar 0
            var displayMode = (TurretMode)newMode;

            // Grava novo modo no ZDO
            nview.GetZDO().Set(TurretModeKey, newMode);

            // Avisa o jogador na HUD
            Player.m_localPlayer.Message(
                MessageHud.MessageType.Center,
                $"Ballista Mode: {displayMode}"
            );
        }
    }

    // -------------------------------
    // 3)Remove os alvos
    // -------------------------------
    [HarmonyPatch(typeof(Turret), "Awake")]
    [HarmonyPostfix]
    public static void Turret_Awake_Postfix(Turret __instance)
    {
        // With m_configTargets empty, targeting depends only on the mode-based prefix below.
        if (IsCustomTurret(__instance))
        {
            __instance.m_configTargets.Clear();
        }
    }

    [HarmonyPatch(typeof(Turret), "UpdateTarget")]
    [HarmonyPrefix]
    public static bool Turret_UpdateTarget_Prefix(Turret __instance, float dt)
    {
        // For custom turrets the original UpdateTarget never runs, because every path below
        // returns false.
        if (!IsCustomTurret(__instance))
            return true;

        var nview = __instance.m_nview;
        // Non-owners pick no target themselves and receive it through RPC_SetTarget from the
        // owner.
        if (nview == null || !nview.IsValid() || !nview.IsOwner())
        {
            return false;
        }

        // m_target and m_updateTargetTimer are not public, hence reflection. FieldRefAccess writes
        // the decrement back into the field.
        var currentTargetRef = AccessTools.Field(typeof(Turret), "m_target");
        // Read once here; once a new target is sent, the dead check at the end tests that one.
        var currentTarget    = currentTargetRef.GetValue(__instance) as Character;

        // Se não há munição, limpa o alvo e regressa
        if (!__instance.HasAmmo())
        {
            // Without ammo the target is cleared once and the timer does not advance.
            if (currentTarget != null)
                nview.InvokeRPC(ZNetView.Everybody, "RPC_SetTarget", ZDOID.None);
            return false;
        }

        // Reduz o timer interno e atualiza o alvo na hora certa
        ref float updateTargetTimer =
            ref AccessTools.FieldRefAccess<Turret, float>(__instance, "m_updateTargetTimer");
        updateTargetTimer -= dt;

        if (updateTargetTimer <= 0f)
        {
            // Uses the near interval when any character is within 40 units, otherwise the far one.
            updateTargetTimer = Character.IsCharacterInRange(__instance.transform.position, 40f) ? __instance.m_updateTargetIntervalNear : __instance.m_updateTargetIntervalFar;

            // Ler o modo de mira
            var turretMode =
                (TurretMode)nview.GetZDO().GetInt(TurretModeKey, (int)TurretMode.Off);

            // The RPC below fires only when the choice differs from currentTarget.
            Character newTarget = null;

            // Se não for Off, buscar criaturas que correspondem ao modo
            if (turretMode != TurretMode.Off)
            {
                var includePlayers = turretMode == TurretMode.CreaturesAndPlayers;

                newTarget = BaseAI.FindClosestCreature(
                    __instance.transform,
                    __instance.m_eye.transform.position,
                    0f, 
                    __instance.m_viewDistance,
                    __instance.m_horizontalAngle,
                    false,
                    false,
                    true,
                    includePlayers, 
                    false, 
                    true, 
                    null
                );
            }

            // Atualiza o alvo apenas se mudou
            if (newTarget != currentTarget)
            {
                nview.InvokeRPC(ZNetView.Everybody, "RPC_SetTarget",
                    newTarget != null ? newTarget.GetZDOID() : ZDOID.None);
                currentTarget = newTarget;
            }
        }

        // Se o target atual morreu, limpa
        if (currentTarget != null && currentTarget.IsDead())
            nview.InvokeRPC(ZNetView.Everybody, "RPC_SetTarget", ZDOID.None);

        // Impede a lógica original de continuar
        return false;
    }
}
