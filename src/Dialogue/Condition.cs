/*
 * Serializable callback returning bool; a Branch node holds an array of these as its tests.
 */
using System;
using UnityEngine;

namespace Dialogue
{
    [System.Serializable]
    public class Condition : SerializableCallback<bool>
    {

    }
}
