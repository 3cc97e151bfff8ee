/*
 * Unity component holding an integer id and an isRandom flag, editable in the Inspector.
 */
using UnityEngine;

public class NpcIDdata : MonoBehaviour
{
    public int id;
    public bool isRandom;
}
