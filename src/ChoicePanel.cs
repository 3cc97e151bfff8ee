/*
 * Holds a prefab for choice buttons and, through OnValidate in the editor, warns whenever that
 * prefab is left unassigned.
 */
using UnityEngine;

/// <summary>
/// Manages the choice panel.
/// </summary>
public class ChoicePanel : MonoBehaviour
{
    public GameObject buttonPrefab;

    void Awake()
    {

    }

    void OnValidate()
    {
        if (buttonPrefab == null)
        {
            Debug.LogWarning("ChoicePanel - Set ButtonPrefab to use.");
        }
    }
}
