using UnityEngine;

/// <summary>
/// An item the player can carry, or a quest whose Description tells its current stage.
/// </summary>
public class InventoryItem : ScriptableObject
{
    public string ItemName;
    public string Description;
}
