/*
 * Lets the owner of a customizable ship cycle its figurehead, sail, shield and hull variants with
 * keys, and shows the current choices in the helm's hover text. Each choice is stored as an index
 * in the ship's ZDO under its own key, which both the hover text and the cycle methods read. Each
 * change is then broadcast by RPC to everybody. Key input is only taken from the local player who
 * owns the ship's network view and has no chat, menu, console or inventory open.
 */
using System;
using System.Collections.Generic;
using System.Text;
using HarmonyLib;
using UnityEngine;

namespace OdinShip;

[HarmonyPatch]
public static class ShipCustomizationPatch
{
    /// <summary>
    /// Walks up from the hovered object to the nearest ZNetView and checks that same object for a
    /// ShipCustomization; both outs start as null, and on a false return nview may still be set
    /// when the view has no customization.
    /// </summary>
    static bool IsCustomizableShip(GameObject hoverObject, out ShipCustomization customization,
        out ZNetView nview)
    {
        customization = null;
        nview         = null;

        if (hoverObject == null) return false;

        nview = hoverObject.GetComponentInParent<ZNetView>();

        if (nview == null) return false;

        customization = nview.GetComponent<ShipCustomization>();

        return customization != null;
    }

    [HarmonyPostfix]
    [HarmonyPatch(typeof(ShipControlls), "GetHoverText")]
    public static void ShipControlls_GetHoverText_Postfix(ShipControlls __instance, ref string __result)
    {
        var ship = __instance.GetComponentInParent<Ship>();
        if (ship == null) return;

        var customization = ship.GetComponent<ShipCustomization>();
        if (customization == null) return;

        var nview = ship.GetComponent<ZNetView>();
        // An invalid view has no ZDO to read, so the hover text is left as the game built it.
        if (nview == null || !nview.IsValid()) return;
        
        __result += "\n<color=yellow>- Customization -</color>";

        if (customization.FigureheadObjects != null && customization.FigureheadObjects.Count > 0)
        {
            // A ship that was never cycled has no stored value, so the default 0 picks the first
            // entry.
            var zdoIndex           = nview.GetZDO().GetInt("odinship_figurehead_index", 0);
            var currentFigureheadName = customization.FigureheadObjects[zdoIndex].name;
            __result += $"\n[<color=yellow><b>G</b></color>] Decoration ({currentFigureheadName})";
        }

        if (customization.SailMaterials != null && customization.SailMaterials.Count > 0)
        {
            var zdoIndex        = nview.GetZDO().GetInt("odinship_sail_index", 0);
            // Material names have "_mat" removed for display, e.g. a material named Red_mat shows
            // as Red.
            var currentSailName = customization.SailMaterials[zdoIndex].name.Replace("_mat", "");
            __result += $"\n[<color=yellow><b>H</b></color>] Sail ({currentSailName})";
        }

        if (customization.ShieldMaterials != null && customization.ShieldMaterials.Count > 0)
        {
            var zdoIndex          = nview.GetZDO().GetInt("odinship_shield_index", 0);
            var currentShieldName = customization.ShieldMaterials[zdoIndex].name.Replace("_mat", "");
            __result += $"\n[<color=yellow><b>J</b></color>] Shields ({currentShieldName})";
        }

        if (customization.HullMaterials != null && customization.HullMaterials.Count > 0)
        {
            var zdoIndex         = nview.GetZDO().GetInt("odinship_hull_index", 0);
            var currentHullName = customization.HullMaterials[zdoIndex].name.Replace("_mat", "");
            __result += $"\n[<color=yellow><b>L</b></color>] Hull ({currentHullName})";
        }
        
        // The name comes from the ZDO's shipName string, with a fixed fallback when none is
        // stored.
        var currentBoatName = nview.GetZDO().GetString("shipName", "Sem Nome");
        __result += $"\n[<color=yellow><b>K</b></color>] Rename Ship ({currentBoatName})";
    }

    [HarmonyPatch(typeof(Player), nameof(Player.Update))]
    [HarmonyPostfix]
    public static void Player_Update_Postfix(Player __instance)
    {
        // Skipping while a text field or menu is open keeps typed letters from also cycling parts.
        if (__instance != Player.m_localPlayer ||
            Chat.instance.HasFocus() ||
            Menu.IsVisible() ||
            Console.IsVisible() ||
            InventoryGui.IsVisible())
        {
            return;
        }
        
        if (!IsCustomizableShip(__instance.GetHoverObject(), out var customization, out var nview))
        {
            return;
        }

        // Only the ZDO owner writes the indexes, so other players' key presses are ignored.
        if (!nview.IsOwner()) return;

        // Each key is checked on its own, so several keys pressed in the same frame each cycle
        // their part.
        if (Input.GetKeyDown(KeyCode.G))
        {
            CycleObject(nview, customization.FigureheadObjects, "odinship_figurehead_index", "Figurehead");
        }

        if (Input.GetKeyDown(KeyCode.H))
        {
            CycleMaterial(nview, customization.SailMaterials, "odinship_sail_index", "Sail");
        }

        if (Input.GetKeyDown(KeyCode.J))
        {
            CycleMaterial(nview, customization.ShieldMaterials, "odinship_shield_index", "Shields");
        }

        if (Input.GetKeyDown(KeyCode.L))
        {
            CycleMaterial(nview, customization.HullMaterials, "odinship_hull_index", "Hull");
        }

        if (Input.GetKeyDown(KeyCode.K))
        {
            customization.ShowNameInputDialog();
        }
    }

    private static void CycleObject(ZNetView nview, List<GameObject> objects, string zdoKey, string messagePrefix)
    {
        if (objects == null || objects.Count == 0) return;

        var currentIndex = nview.GetZDO().GetInt(zdoKey, 0);
        // Wraps to the start: with 3 figureheads, index 2 becomes (2 + 1) % 3 = 0.
        var nextIndex    = (currentIndex + 1) % objects.Count;

        nview.GetZDO().Set(zdoKey, nextIndex);
        // The index is written before the broadcast, so it is already stored when the RPC goes
        // out.
        nview.InvokeRPC(ZNetView.Everybody, "OnCustomizationChanged");

        Player.m_localPlayer.Message(MessageHud.MessageType.Center, $"{messagePrefix}: {objects[nextIndex].name}");
    }

    private static void CycleMaterial(ZNetView nview, List<Material> materials, string zdoKey, string messagePrefix)
    {
        if (materials == null || materials.Count == 0) return;

        var currentIndex = nview.GetZDO().GetInt(zdoKey, 0);
        var nextIndex    = (currentIndex + 1) % materials.Count;

        nview.GetZDO().Set(zdoKey, nextIndex);
        nview.InvokeRPC(ZNetView.Everybody, "OnCustomizationChanged");

        Player.m_localPlayer.Message(MessageHud.MessageType.Center,
            $"{messagePrefix}: {materials[nextIndex].name.Replace("_mat", "")}");
    }
}
