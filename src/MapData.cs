/*
 * Holds per-map settings that MapManager reads: opening days and hours, entrance and exit
 * dialogues, content flag and camera size.
 */
using UnityEngine;
using TAO.Dialogue;

public class MapData : MonoBehaviour
{
    [Header("CurrentMapNumber")]
    public int mapNumber;

    public string mapName;
    public bool isHaveContent;
    public DialogueGraph entranceDialog;
    public DialogueGraph exitDialog;
    public Week[] closedDay;

    public bool isAllDay;
    public float openTime;
    public float closedTime;

    public float cameraSize = 1.5f;
}
