/*
 * Animation identifiers for sleeping, waking, moving, kicking and flipping.
 */
using UnityEngine;

public enum eANIM
{
    sofaSleep, sofaWakeUp, Move, MoveRange, kick, RunRange, Flip,
}
