using UnityEngine;

/// <summary>
/// Manages the portrait panel.
/// </summary>
public class PortraitPanel : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
