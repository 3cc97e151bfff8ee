/*
 * Object state that advances the ObjectDialog index on each change and picks default dialogue at
 * random.
 */
using UnityEngine;
using TAO.Dialogue;
public class ObjectState_People : ObjectState
{
    private ObjectDialog objDialog;

    private void Awake()
    {
        objDialog = transform.GetComponent<ObjectDialog>();
    }

    public override void ChangeState()
    {
        base.ChangeState();
        // The index stops at dialogueGraph.Length: with 3 graphs it goes 0, 1, 2, 3, then stays.
        if (objDialog.currentDialogIndex < objDialog.dialogueGraph.Length)
        {
            objDialog.currentDialogIndex++;
        }
    }

    public override int GetDefaultDialogueIndex()
    {
        return Random.Range(0, (objDialog.dialogueDefault.Length));
    }
}
