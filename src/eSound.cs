using UnityEngine;

/// <summary>
/// The enum is named eSound, not the file name; values follow declaration order.
/// </summary>
public enum eSound
{
    walk,
    buy,
    eat
}
