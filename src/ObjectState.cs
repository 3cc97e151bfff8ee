/*
 * Base object state: ChangeState does nothing, and the default dialogue index is 0.
 */
using UnityEngine;

public class ObjectState : MonoBehaviour
{
    void Awake()
    {
    }

    public virtual void ChangeState()
    {
    }

    public virtual int GetDefaultDialogueIndex()
    {
        return 0;
    }
}
