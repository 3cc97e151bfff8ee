/*
 * A door whose dialogue moves forward one step per ChangeState until it reaches the array length,
 * where random defaults take over. It drives its open and close animations through Animator
 * triggers.
 */
using UnityEngine;
using TAO.Dialogue;

public class ObjectState_door : ObjectState
{
    ObjectDialog objDialog;
    Animator anim;

    void Awake()
    {
        objDialog = transform.GetComponent<ObjectDialog>();
        anim = transform.GetComponentInChildren<Animator>();
    }

    public override void ChangeState()
    {
        base.ChangeState();
        if(objDialog.currentDialogIndex < objDialog.dialogueGraph.Length)
        {
            objDialog.currentDialogIndex++;
        }
    }

    public override int GetDefaultDialogueIndex()
    {
        return Random.Range(0, objDialog.dialogueDefault.Length);
    }

    public void ShowOpenAnim()
    {
        // Awake may not have run yet when an OnEnable calls this, so the animator is found here.
        if(anim == null) { anim = transform.GetComponentInChildren<Animator>(); }
        // Clearing a pending closeDoor trigger stops the door from closing again right after it
        // opens.
        anim.ResetTrigger("closeDoor");
        anim.SetTrigger("openDoor");
    }

    public void ShowCloseAnim()
    {
        if(anim == null) { anim = transform.GetComponentInChildren<Animator>(); }
        anim.SetTrigger("closeDoor");
    }
}
