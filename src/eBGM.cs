/*
 * Background music tracks, with basic as the zero default value.
 */
using UnityEngine;

public enum eBGM
{
    basic,
    dead
}
