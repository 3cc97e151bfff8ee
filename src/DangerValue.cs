/*
 * Serializable holder pairing one Danger integer with an array of int values.
 */
using UnityEngine;

[System.Serializable]
public class DangerValue
{
    public int Danger;
    public int[] value;
}
