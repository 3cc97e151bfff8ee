using UnityEngine;

/// <summary>
/// Values follow declaration order.
/// </summary>
public enum eSound
{
    walk,
    buy,
    eat
}
