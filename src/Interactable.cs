using System;
using UnityEngine;

/// <summary>
/// Something the player can use: PlayerController shows its description while the player looks
/// at it on layer 10, and calls its callback on E.
/// </summary>
public class Interactable : MonoBehaviour
{
    public string description;
    public Action callback;
}
