/*
 * Harmony postfix on Hud.SetupPieceInfo rewrites each requirement slot's amount text as
 * carried/required, e.g. 3/10. Awake applies the patches under the plugin's id and OnDestroy
 * removes them. The postfix runs after the game's own method, so its text replaces the game's.
 */
using BepInEx;
using HarmonyLib;
using TMPro;

namespace ItemsLeft;

/// <summary>
/// Mod ItemsLeft — texte de coût des pièces dans le HUD Valheim.
///
/// Patche <c>Hud.SetupPieceInfo</c> en postfix : compte l'inventaire du joueur et écrit
/// la chaîne `possédé/requis` dans le texte de coût de chaque ressource.
/// </summary>
[BepInPlugin(Guid, "ItemsLeft", Version)]
public sealed class Plugin : BaseUnityPlugin
{
    private const string Guid = "fr.cylero.itemsleft";
    private const string Version = "1.0.3";

    private Harmony? harmony;

    private void Awake()
    {
        harmony = new Harmony(Guid);
        // PatchAll finds the nested PieceInfoPatch through its HarmonyPatch attribute.
        harmony.PatchAll();
        Logger.LogInfo($"ItemsLeft {Version} chargé ({Guid}).");
    }

    private void OnDestroy()
    {
        harmony?.UnpatchSelf();
    }

    /// <summary>
    /// Hud.SetupPieceInfo — s'exécute à chaque mise à jour des infos de la pièce sélectionnée.
    /// Le champ texte "res_amount" de chaque ressource requise est remplacé par "possédé/requis".
    /// </summary>
    [HarmonyPatch(typeof(Hud), nameof(Hud.SetupPieceInfo))]
    private static class PieceInfoPatch
    {
        /// <summary>
        /// Harmony fills __instance with the Hud and __0 with the method's first argument, the
        /// selected piece.
        /// </summary>
        private static void Postfix(Hud __instance, Piece __0)
        {
            var selected = __0;
            var player = Player.m_localPlayer;
            if (selected == null || player == null)
            {
                return;
            }

            var inventory = player.GetInventory();
            // Resources and UI slots pair by index; with 4 resources and 3 slots only the first 3
            // are written, so neither array is read past its end.
            var shown = System.Math.Min(selected.m_resources.Length, __instance.m_requirementItems.Length);
            for (var i = 0; i < shown; i++)
            {
                var req = selected.m_resources[i];
                var item = req.m_resItem;
                // Entries with no item or a non-positive amount keep the game's own text.
                if (item == null)
                {
                    continue;
                }

                var required = req.GetAmount(0);
                if (required <= 0)
                {
                    continue;
                }

                var label = __instance.m_requirementItems[i].transform.Find("res_amount")
                    .GetComponent<TMP_Text>();
                var owned = inventory.CountItems(item.m_itemData.m_shared.m_name, -1, true);
                label.text = $"{owned}/{required}";
            }
        }
    }
}
