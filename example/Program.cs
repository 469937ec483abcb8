// Does the host's part: loads ItemsLeft, shows a piece's requirements (each argument
// Name:owned:required) on a 4-slot HUD, then destroys the plug-in and shows them again.
using System;
using System.Linq;
using ItemsLeft;
using TMPro;
using UnityEngine;

var plugin = new GameObject("BepInEx_Manager").AddComponent<Plugin>();
var hud = new GameObject("Hud").AddComponent<Hud>();
hud.m_requirementItems = new GameObject[4];
for (int i = 0; i < 4; i++)
{
    hud.m_requirementItems[i] = new GameObject("slot" + i);
    new GameObject("res_amount").AddComponent<TMP_Text>().transform.SetParent(hud.m_requirementItems[i].transform);
}
Player.m_localPlayer = new Player();
var piece = new Piece { m_resources = args.Select(arg =>
{
    var parts = arg.Split(':');
    var item = new ItemDrop();
    item.m_itemData.m_shared.m_name = parts[0];
    Player.m_localPlayer.GetInventory().AddItem(parts[0], int.Parse(parts[1]));
    return new Piece.Requirement { m_resItem = item, m_amount = int.Parse(parts[2]) };
}).ToArray() };

hud.SetupPieceInfo(piece);
Print("loaded");
UnityEngine.Object.Destroy(plugin);
hud.SetupPieceInfo(piece);
Print("destroyed");

void Print(string when) => Console.WriteLine(when + ": " + string.Join(" | ",
    hud.m_requirementItems.Select(s => s.transform.Find("res_amount").GetComponent<TMP_Text>().text)));
