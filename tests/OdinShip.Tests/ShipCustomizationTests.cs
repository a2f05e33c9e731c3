/*
 * Tests the ship customization component through its hover text and key presses: G, H, J and L
 * step the figurehead, sail, shield and hull choices and wrap at the end of each list, and K opens
 * a text input that renames the ship. Each choice is kept as an index on the ship's ZDO under an
 * odinship_*_index key, and a ship that wakes with an existing ZDO shows those indices. Keys
 * pressed while one of the blocking conditions holds must leave the indices, the shown parts and
 * the text input untouched.
 */
using UnityEngine;
using Xunit;

namespace OdinShip.Tests;

public class ShipCustomizationTests : WorldTest
{
    private ShipCustomization _ship;
    private ShipControlls _controls;

    /// <summary>
    /// Fetched on every access, so it always reads the ZDO that the ship's ZNetView currently
    /// holds.
    /// </summary>
    private ZDO Zdo => _ship.GetComponent<ZNetView>().GetZDO();

    /// <summary>
    /// Materials carry only a name; the hover text and messages show it without the "_mat" suffix,
    /// as in "Red_mat" shown as "Red".
    /// </summary>
    private static List<Material> Materials(params string[] names) => names.Select(n => new Material { name = n }).ToList();

    /// <summary>A ship as its prefab holds it; a loaded ship wakes with the ZDO it had.</summary>
    private void BuildShip(ZDO loaded = null, bool withHull = true)
    {
        GameObject ship = Make("OdinShip");
        // Unity defers Awake on an inactive object, so every component and list is filled before
        // the ship wakes at SetActive(true).
        ship.SetActive(false);
        ship.AddComponent<ZNetView>();
        ship.AddComponent<Ship>();
        _ship = ship.AddComponent<ShipCustomization>();
        _ship.FigureheadObjects.AddRange(new[] { "Dragon", "Wolf", "Serpent" }.Select(n => Make(n, parent: ship)));
        _ship.SailMaterials.AddRange(Materials("Red_mat", "Blue_mat"));
        _ship.ShieldMaterials.AddRange(Materials("Gold_mat", "Black_mat"));
        if (withHull) _ship.HullMaterials.AddRange(Materials("Oak_mat", "Ash_mat"));
        _ship.SailRenderers.Add(Make("Sail", parent: ship).AddComponent<Renderer>());
        _ship.ShieldRenderers.Add(Make("Shields", parent: ship).AddComponent<Renderer>());
        _ship.HullRenderers.Add(Make("Hull", parent: ship).AddComponent<Renderer>());
        _controls = Make("Controls", parent: ship).AddComponent<ShipControlls>();
        // Hands the given ZDO to the ZNetView that wakes two lines below; null gives the ship a
        // new one.
        ZNetView.m_initZDO = loaded;
        ship.SetActive(true);
        // Hovering the controls child is what lets the hover text and key handling reach this
        // ship.
        Local.m_hovering = _controls.gameObject;
    }

    /// <summary>
    /// Names of the active figureheads, followed by the material name on the first sail, shield and
    /// hull renderer, or null where a renderer has no material.
    /// </summary>
    private string Shown() =>
        string.Join(" ", _ship.FigureheadObjects.Where(f => f.activeSelf).Select(f => f.name)
            .Concat(new[] { _ship.SailRenderers, _ship.ShieldRenderers, _ship.HullRenderers }.Select(r => r[0].sharedMaterial?.name)));

    [Fact]
    public void HoverText_ListsEachPartWithItsKey()
    {
        BuildShip();

        string text = _controls.GetHoverText();

        // With no name set, the rename line shows "Sem Nome"; every part starts at index 0.
        Assert.EndsWith("\n<color=yellow>- Customization -</color>" +
                        "\n[<color=yellow><b>G</b></color>] Decoration (Dragon)" +
                        "\n[<color=yellow><b>H</b></color>] Sail (Red)" +
                        "\n[<color=yellow><b>J</b></color>] Shields (Gold)" +
                        "\n[<color=yellow><b>L</b></color>] Hull (Oak)" +
                        "\n[<color=yellow><b>K</b></color>] Rename Ship (Sem Nome)", text);
    }

    [Fact]
    public void HoverText_LeavesOutAnEmptyList()
    {
        BuildShip(withHull: false);

        // An empty hull list leaves out the whole Hull line, key included.
        Assert.DoesNotContain("Hull", _controls.GetHoverText());
    }

    [Fact]
    public void Keys_MoveEachPartToTheNextAndWrap()
    {
        BuildShip();
        Assert.Equal("Dragon Red_mat Gold_mat Oak_mat", Shown());

        // Each key advances one index from 0 to 1, stores it on the ZDO and shows the new part's
        // name as a centre message.
        Press(KeyCode.G);
        Assert.Equal((1, "Figurehead: Wolf"), (Zdo.GetInt("odinship_figurehead_index"), MessageHud.instance.m_messageCenterText));
        Press(KeyCode.H);
        Assert.Equal((1, "Sail: Blue"), (Zdo.GetInt("odinship_sail_index"), MessageHud.instance.m_messageCenterText));
        Press(KeyCode.J);
        Assert.Equal((1, "Shields: Black"), (Zdo.GetInt("odinship_shield_index"), MessageHud.instance.m_messageCenterText));
        Press(KeyCode.L);
        Assert.Equal((1, "Hull: Ash"), (Zdo.GetInt("odinship_hull_index"), MessageHud.instance.m_messageCenterText));
        Assert.Equal("Wolf Blue_mat Black_mat Ash_mat", Shown());

        // The figurehead goes 1 to 2 (Serpent) and then wraps to 0 (Dragon); the sail wraps from 1
        // back to 0 (Red).
        Press(KeyCode.G);
        Press(KeyCode.G);
        Press(KeyCode.H);
        Assert.Equal("Dragon Red_mat Black_mat Ash_mat", Shown());
        Assert.Equal("Sail: Red", MessageHud.instance.m_messageCenterText);
    }

    [Fact]
    public void LoadedShip_ShowsTheIndicesOfItsZdo()
    {
        // The shield and hull keys are never set, so they read as 0 and show Gold and Oak.
        var zdo = new ZDO();
        zdo.Set("odinship_figurehead_index", 2);
        zdo.Set("odinship_sail_index", 1);

        BuildShip(zdo);

        Assert.Equal("Serpent Blue_mat Gold_mat Oak_mat", Shown());
    }

    [Fact]
    public void K_RenamesTheShipThroughTheTextInput()
    {
        BuildShip();

        Press(KeyCode.K);
        // Confirming the text input with "Sea Wolf" stores it on the ZDO under "shipName", and the
        // hover text then shows it.
        TextInput.instance.OnEnter("Sea Wolf");

        Assert.Equal("Sea Wolf", Zdo.GetString("shipName"));
        Assert.EndsWith("Rename Ship (Sea Wolf)", _controls.GetHoverText());
    }

    [Theory]
    [MemberData(nameof(Blocks))]
    [InlineData("other player")]
    [InlineData("nothing hovered")]
    [InlineData("no customization")]
    public void Keys_ChangeNothingWhenBlocked(string how)
    {
        BuildShip();
        Block(how, _ship.GetComponent<ZNetView>());
        // The three extra cases match no branch in Block, so only the hover changes here set them
        // up.
        if (how == "nothing hovered") Local.m_hovering = null;
        if (how == "no customization") Local.m_hovering = MakeCharacter<Character>("Crate", default).gameObject;

        // G, H and K are held down together for a single frame.
        Input.SetKeysDown(KeyCode.G, KeyCode.H, KeyCode.K);
        (how == "other player" ? MakeCharacter<Player>("Other", default) : Local).Update();
        Input.SetKeysDown();

        Assert.Equal("Dragon Red_mat Gold_mat Oak_mat", Shown());
        Assert.Equal(0, Zdo.GetInt("odinship_figurehead_index") + Zdo.GetInt("odinship_sail_index"));
        // No sign was queued, so K did not open the rename input.
        Assert.Null(TextInput.instance.m_queuedSign);
    }
}
