using System.Collections.Generic;
using UnityEngine;

namespace OdinShip;

/// <summary>
/// Sits on the ship beside its ZNetView. The ZDO indices (odinship_figurehead_index, odinship_sail_index,
/// odinship_shield_index, odinship_hull_index) select the figurehead that is shown and the materials that
/// the sail, shield and hull renderers carry; the ship name is the ZDO string "shipName".
/// </summary>
public class ShipCustomization : MonoBehaviour, TextReceiver
{
    public List<GameObject> FigureheadObjects = new List<GameObject>();
    public List<Material> SailMaterials = new List<Material>();
    public List<Material> ShieldMaterials = new List<Material>();
    public List<Material> HullMaterials = new List<Material>();
    public List<Renderer> SailRenderers = new List<Renderer>();
    public List<Renderer> ShieldRenderers = new List<Renderer>();
    public List<Renderer> HullRenderers = new List<Renderer>();

    private ZNetView m_nview;

    private void Awake()
    {
        m_nview = GetComponent<ZNetView>();
        // Every client shows the change once the owner has written the new index to the ZDO.
        m_nview.Register("OnCustomizationChanged", _ => ApplyCustomization());
        ApplyCustomization();
    }

    private void ApplyCustomization()
    {
        var zdo = m_nview.GetZDO();
        var figureheadIndex = zdo.GetInt("odinship_figurehead_index", 0);
        for (var i = 0; i < FigureheadObjects.Count; i++)
        {
            FigureheadObjects[i].SetActive(i == figureheadIndex);
        }

        ApplyMaterial(SailRenderers, SailMaterials, zdo.GetInt("odinship_sail_index", 0));
        ApplyMaterial(ShieldRenderers, ShieldMaterials, zdo.GetInt("odinship_shield_index", 0));
        ApplyMaterial(HullRenderers, HullMaterials, zdo.GetInt("odinship_hull_index", 0));
    }

    private static void ApplyMaterial(List<Renderer> renderers, List<Material> materials, int index)
    {
        if (materials.Count == 0) return;

        foreach (var renderer in renderers)
        {
            renderer.sharedMaterial = materials[index];
        }
    }

    public void ShowNameInputDialog()
    {
        TextInput.instance.RequestText(this, "Ship name", 32);
    }

    public string GetText()
    {
        return m_nview.GetZDO().GetString("shipName", "");
    }

    public void SetText(string text)
    {
        m_nview.GetZDO().Set("shipName", text);
    }
}
