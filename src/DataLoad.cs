/*
 * Loads the player state table from a CSV resource into the game system at startup.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataLoad : MonoBehaviour {
    void Awake() {
        GameSystem.Instance.PlayerStateData = CSVparsing.Read("CSV/PlayerState");        
    }
}
