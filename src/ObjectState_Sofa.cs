/*
 * A state that moves one scripted dialogue forward per ChangeState, stopping at the end, after
 * which a random default dialogue is used.
 */
using UnityEngine;
using TAO.Dialogue;

public class ObjectState_Sofa : ObjectState
{
    ObjectDialog objDialog;

    void Awake()
    {
        objDialog = transform.GetComponent<ObjectDialog>();
    }

    public override void ChangeState()
    {
        base.ChangeState();
        // Reaching the array length is allowed on purpose, since that index selects the default
        // dialogues.
        if (objDialog.currentDialogIndex < objDialog.dialogueGraph.Length)
        {
            objDialog.currentDialogIndex++;
        }
    }

    public override int GetDefaultDialogueIndex()
    {
        return Random.Range(0, objDialog.dialogueDefault.Length);
    }
}
