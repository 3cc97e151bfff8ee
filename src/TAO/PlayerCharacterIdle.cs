/*
 * The player character's idle state. While active it sets the animator's Idling flag, and it
 * switches to the walk state once moveScale is no longer roughly zero.
 */
using TAO.StateMachine;
using UnityEngine;

namespace TAO
{
    public class PlayerCharacterIdle : State
    {
        private ControllablePlayerCharacter controllablePlayerCharacter;
        private Animator animator;

        public override void Awake()
        {
            // The controller comes from the same GameObject and the animator from its children.
            controllablePlayerCharacter = gameObject.GetComponent<ControllablePlayerCharacter>();
            animator = gameObject.GetComponentInChildren<Animator>();
        }

        public override void OnEnterState()
        {
            Debug.Log("Enter Idle");
            animator.SetBool("Idling", true);
        }

        public override void Update()
        {
            // Mathf.Approximately treats tiny values as zero, and the walk state uses the opposite
            // test to return here, so for any given moveScale at most one of the two states asks
            // to switch.
            if (Mathf.Approximately(controllablePlayerCharacter.moveScale, 0f) == false)
                owner.ChangeState<PlayerCharacterWalk>();
        }

        public override void OnExitState()
        {
            Debug.Log("Exit Idle");
            animator.SetBool("Idling", false);
        }
    }
}
