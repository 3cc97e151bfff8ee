/*
 * On enable, reapplies the saved opened-door state (mapSet01 == 1). SetOpenedDoor saves that
 * state, moves every object to its default dialogues and closes door 3.
 */
using UnityEngine;
using TAO.Dialogue;

public class MapSetting01 : MonoBehaviour
{
    public ObjectDialog[] changeObjects;

    private void OnEnable()
    {
        if(DataManager.Instance.mapSet01 == 0) { return; }
        else if(DataManager.Instance.mapSet01 == 1)
        {
            SetOpenedDoor();
        }
    }

    public void SetOpenedDoor()
    {
        DataManager.Instance.mapSet01 = 1;

        for (int i = 0; i < changeObjects.Length; i++)
        {
            // An index equal to the array length makes ObjectDialog.GetDialogGraph fall back to a
            // default dialogue.
            changeObjects[i].currentDialogIndex = changeObjects[i].dialogueGraph.Length;
        }

        changeObjects[3].GetComponent<ObjectState_door>().ShowCloseAnim();
    }
}
