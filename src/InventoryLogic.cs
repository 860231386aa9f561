using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's inventory. The same item can be held more than once, like two lemons.
/// </summary>
public class InventoryLogic : MonoBehaviour
{
    public static InventoryLogic instance;

    public List<InventoryItem> items = new List<InventoryItem>();

    private void Awake()
    {
        instance = this;
    }

    public void AddItem(InventoryItem item)
    {
        items.Add(item);
    }

    /// <summary>
    /// Removes one item of that name; false when none is held.
    /// </summary>
    public bool TryRemoveItem(string itemName)
    {
        int index = items.FindIndex(item => item.ItemName == itemName);
        if (index < 0)
        {
            return false;
        }
        items.RemoveAt(index);
        return true;
    }

    public bool Contains(string itemName)
    {
        return items.Exists(item => item.ItemName == itemName);
    }
}
