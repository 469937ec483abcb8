/*
 * Checks the plug-in against the stub HUD. xUnit builds a fresh instance for each test, so every
 * test gets its own loaded plug-in, a two-slot HUD whose slots each hold a res_amount text, and a
 * local player owning 3 Wood. Setup turns strings into a Piece and runs SetupPieceInfo, and Slots
 * reads each slot's text back for the asserts.
 */
using System;
using System.Linq;
using HarmonyLib;
using ItemsLeft;
using TMPro;
using UnityEngine;
using Xunit;

// Harmony patches and Player.m_localPlayer are global.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class PluginTests : IDisposable
{
    private readonly Plugin plugin = new GameObject("host").AddComponent<Plugin>();
    private readonly Hud hud = new GameObject("Hud").AddComponent<Hud>();

    public PluginTests()
    {
        hud.m_requirementItems = new[] { new GameObject("a"), new GameObject("b") };
        foreach (var slot in hud.m_requirementItems)
            new GameObject("res_amount").AddComponent<TMP_Text>().transform.SetParent(slot.transform);
        Player.m_localPlayer = new Player();
        Player.m_localPlayer.GetInventory().AddItem("Wood", 3);
    }

    public void Dispose() => UnityEngine.Object.Destroy(plugin);

    // Each "Name:amount" needs that amount of Name; a bare amount needs no item.
    private void Setup(params string[] needs) => hud.SetupPieceInfo(new Piece
    {
        m_resources = needs.Select(n => n.Split(':')).Select(p => new Piece.Requirement
        {
            m_resItem = p.Length < 2 ? null : new ItemDrop { m_itemData = { m_shared = { m_name = p[0] } } },
            m_amount = int.Parse(p[^1]),
        }).ToArray(),
    });

    private string[] Slots() =>
        hud.m_requirementItems.Select(s => s.transform.Find("res_amount").GetComponent<TMP_Text>().text).ToArray();

    [Fact]
    public void Load_PatchesHudWithOwnedOverRequired()
    {
        Assert.True(Harmony.HasAnyPatches("fr.cylero.itemsleft"));
        Setup("Wood:10", "Stone:4");
        // The player owns 3 Wood and no Stone, so each slot shows owned over required.
        Assert.Equal(new[] { "3/10", "0/4" }, Slots());
    }

    [Fact]
    public void Unload_RemovesPatchAndGameTextReturns()
    {
        // The stub runs OnDestroy at once, so the patch is already gone on the next line; Dispose
        // later destroys the plug-in a second time.
        UnityEngine.Object.Destroy(plugin);
        Assert.False(Harmony.HasAnyPatches("fr.cylero.itemsleft"));
        Setup("Wood:10");
        Assert.Equal("10", Slots()[0]);
    }

    [Fact]
    public void Hud_SkipsNoItemAndNoAmount_AndWritesOnlyTheSlotsThereAre()
    {
        // A bare amount has no item and Wood:0 needs none, so both slots keep the game's own
        // number.
        Setup("5", "Wood:0");
        Assert.Equal(new[] { "5", "0" }, Slots());
        Setup("Wood:1", "Wood:2", "Wood:3");
        // Only two slots exist, so the third requirement is never shown.
        Assert.Equal(new[] { "3/1", "3/2" }, Slots());
    }

    [Fact]
    public void Hud_NoLocalPlayerOrNoPiece_LeavesGameText()
    {
        hud.SetupPieceInfo(null);
        Assert.Equal(new[] { "", "" }, Slots());
        // With no local player, the game's plain 7 is left in place.
        Player.m_localPlayer = null;
        Setup("Wood:7");
        Assert.Equal("7", Slots()[0]);
    }
}
