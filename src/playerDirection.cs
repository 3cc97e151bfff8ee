/*
 * Player facing states; idle is declared first, and Dead is the last value.
 */
using UnityEngine;

public enum playerDirection
{
    idle,
    left,
    right,
    Dead,
}
