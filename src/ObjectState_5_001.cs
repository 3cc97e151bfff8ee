/*
 * Object state whose default dialogue depends on the player's house lock; ChangeState does
 * nothing.
 */
using UnityEngine;
using TAO.Dialogue;

public class ObjectState_5_001 : ObjectState
{
    private ObjectDialog objDialog;
    private void Awake()
    {
        objDialog = transform.GetComponent<ObjectDialog>();
    }
    public override void ChangeState()
    {
        
    }


    public override int GetDefaultDialogueIndex()
    {
        // Index 0 while unlocked, 1 while locked.
        if (DataManager.Instance.playerHouseLock == false)
        {
            return 0;
        }
        else
        {
            return 1;
        }      
    }
}
