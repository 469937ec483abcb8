/*
 * Once Awake applies the Harmony patches, a postfix runs after the HUD fills in a piece's info and
 * rewrites each requirement slot's amount label as held/required, using the local player's
 * inventory. OnDestroy removes the patches.
 */
using System;
using BepInEx;
using HarmonyLib;
using TMPro;
using UnityEngine;

namespace ItemsLeft
{
    // Affiche dans les cases de ressources du HUD de construction la quantité détenue
    // sur la quantité requise, pour chaque matériau de la pièce sélectionnée.
    [BepInPlugin(Guid, "ItemsLeft", Version)]
    public sealed class Plugin : BaseUnityPlugin
    {
        private const string Guid = "fr.modauthor.itemsleft";
        private const string Version = "1.0.2";

        private Harmony harmony;

        private void Awake()
        {
            // The plugin GUID also serves as the Harmony ID, so UnpatchSelf removes only this
            // plugin's patches.
            harmony = new Harmony(Guid);
            harmony.PatchAll();
            Logger.LogInfo($"ItemsLeft {Version} chargé ({Guid}).");
        }

        private void OnDestroy()
        {
            harmony?.UnpatchSelf();
        }

        [HarmonyPatch(typeof(Hud), "SetupPieceInfo")]
        private static class PieceInfoPatch
        {
            /// <summary>
            /// __0 binds by position to the first argument of SetupPieceInfo.
            /// </summary>
            private static void Postfix(Hud __instance, Piece __0)
            {
                Piece piece = __0;
                Player player = Player.m_localPlayer;
                if (piece == null || player == null) return;

                Inventory inventory = player.GetInventory();
                // Only indexes present in both arrays are rewritten; any extra slots keep the
                // HUD's own text.
                int n = Math.Min(piece.m_resources.Length, __instance.m_requirementItems.Length);
                for (int i = 0; i < n; i++)
                {
                    Piece.Requirement r = piece.m_resources[i];
                    ItemDrop itemDrop = r.m_resItem;
                    if (itemDrop == null) continue;
                    // A zero or negative requirement leaves that slot's label untouched.
                    int req = r.GetAmount(0);
                    if (req <= 0) continue;

                    string name = itemDrop.m_itemData.m_shared.m_name;
                    // Stacks are matched by shared item name, so holding 3 of a 10-item
                    // requirement shows "3/10".
                    int held = inventory.CountItems(name, -1, true);
                    TMP_Text amount = __instance.m_requirementItems[i].transform
                        .Find("res_amount").GetComponent<TMP_Text>();
                    amount.text = string.Format("{0}/{1}", held, req);
                }
            }
        }
    }
}
