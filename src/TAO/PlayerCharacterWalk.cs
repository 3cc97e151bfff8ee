/*
 * The player character's walking state. While active it sets the Walking flag, flips the sprite to
 * match the sign of moveScale, drives the Rigidbody2D horizontally on each physics step, and
 * returns to idle once moveScale is roughly zero.
 */
using TAO.StateMachine;
using UnityEngine;

namespace TAO
{
    public class PlayerCharacterWalk : State
    {
        private ControllablePlayerCharacter controllablePlayerCharacter;
        private Rigidbody2D rigidbody;
        private Animator animator;
        private SpriteRenderer spriteRenderer;

        public override void Awake()
        {
            controllablePlayerCharacter = gameObject.GetComponent<ControllablePlayerCharacter>();
            rigidbody = gameObject.GetComponent<Rigidbody2D>();
            animator = gameObject.GetComponentInChildren<Animator>();
            spriteRenderer = gameObject.GetComponentInChildren<SpriteRenderer>();
        }

        public override void OnEnterState()
        {
            Debug.Log("Enter Walk");
            animator.SetBool("Walking", true);
        }

        public override void Update()
        {
            // A value of exactly zero leaves flipX unchanged, so the sprite keeps its last facing;
            // for example, -0.5 sets flipX to true and 0.5 sets it to false.
            if (controllablePlayerCharacter.moveScale != 0f)
                spriteRenderer.flipX = controllablePlayerCharacter.moveScale < 0f;

            // Flipping tests for exactly nonzero, but switching tests for roughly zero, so a tiny
            // value can flip the sprite and still return to idle.
            if (Mathf.Approximately(controllablePlayerCharacter.moveScale, 0f))
                owner.ChangeState<PlayerCharacterIdle>();
        }

        public override void FixedUpdate()
        {
            // For example, moveScale -1 gives a velocity of (-1.5, 0); the vertical velocity is
            // also set to 0 on each physics step.
            rigidbody.velocity = Vector2.right * controllablePlayerCharacter.moveScale * 1.5f;
        }

        public override void OnExitState()
        {
            Debug.Log("Exit Walk");
            animator.SetBool("Walking", false);
        }
    }
}
