// Stand-in for the game's own classes (not served by any registry), as ItemsLeft reads them;
// Hud.SetupPieceInfo does the game's part, which the plug-in's postfix then rewrites.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using TMPro;
using UnityEngine;

public class Hud : MonoBehaviour
{
    public GameObject[] m_requirementItems;

    // Not inlined, so the Harmony postfix takes.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetupPieceInfo(Piece piece)
    {
        if (piece == null) return;
        for (int i = 0; i < piece.m_resources.Length && i < m_requirementItems.Length; i++)
            m_requirementItems[i].transform.Find("res_amount").GetComponent<TMP_Text>().text =
                piece.m_resources[i].GetAmount(0).ToString();
    }
}

public class Piece
{
    public Requirement[] m_resources;

    public class Requirement
    {
        public ItemDrop m_resItem;
        public int m_amount;
        public int GetAmount(int quality) => m_amount;
    }
}

public class ItemDrop
{
    public ItemData m_itemData = new();

    public class ItemData
    {
        public SharedData m_shared = new();
        public int m_stack;
        public class SharedData { public string m_name; }
    }
}

public class Player
{
    public static Player m_localPlayer;
    private readonly Inventory m_inventory = new();
    public Inventory GetInventory() => m_inventory;
}

public class Inventory
{
    private readonly List<ItemDrop.ItemData> m_inventory = new();

    public void AddItem(string name, int stack)
    {
        var item = new ItemDrop.ItemData { m_stack = stack };
        item.m_shared.m_name = name;
        m_inventory.Add(item);
    }

    // Items here have no quality or world level, so every stack of that name counts.
    public int CountItems(string name, int quality, bool matchWorldLevel) =>
        m_inventory.Where(i => i.m_shared.m_name == name).Sum(i => i.m_stack);
}
