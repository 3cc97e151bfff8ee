/*
 * Covers character control in the samples scene and the TAO state machine. Holding an on-screen
 * button walks the character, and releasing it returns to idle. A controller with no target, or
 * with its target cleared, moves nothing. SubStateMachine ignores a change to an unregistered
 * state or to the current one. Recorded states append enter, exit and update entries to one shared
 * static list, which the last test reads in order.
 */
using System.Collections.Generic;
using TAO;
using TAO.StateMachine;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Job 20: ControllableCharacterController driving a ControllablePlayerCharacter (samples scene).</summary>
    public class Job20CharacterTest : GameTest
    {
        [Fact]
        public void ButtonWalksTheCharacterAndReleaseReturnsToIdle()
        {
            SamplesScene();
            GameObject character = GameObject.Find("Character");
            Animator anim = character.GetComponentInChildren<Animator>();
            SpriteRenderer sprite = character.GetComponentInChildren<SpriteRenderer>();
            Rigidbody2D body = character.GetComponent<Rigidbody2D>();
            Assert.True(anim.GetBool("Idling"));

            Do("down Canvas/btn_left");
            Engine.Run(0.3f);
            Assert.True(anim.GetBool("Walking"));
            Assert.False(anim.GetBool("Idling"));
            Assert.True(sprite.flipX);
            // Holding left gives an x velocity of -1.5, compared to 3 decimal places, with the
            // sprite flipped.
            Assert.Equal(-1.5f, body.velocity.x, 3);
            Assert.True(character.transform.position.x < 0f);

            Do("up Canvas/btn_left");
            Engine.Run(0.2f);
            Assert.True(anim.GetBool("Idling"));
            Assert.False(anim.GetBool("Walking"));
            Assert.Equal(0f, body.velocity.x);
            // The flip is kept after release, so the character stays facing the way it walked.
            Assert.True(sprite.flipX);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void WithoutTargetOrOnceClearedTheControllerMovesNothing()
        {
            SamplesScene();
            ControllablePlayerCharacter character = GameObject.Find("Character").GetComponent<ControllablePlayerCharacter>();
            // A second controller is created with no control target. One frame runs so its
            // start-up code completes before it is called.
            ControllableCharacterController idle = new GameObject("Idle").AddComponent<ControllableCharacterController>();
            Engine.Frame();
            idle.SetMoveScale(1f);
            idle.InvokeInteraction();
            // Calls on the untargeted controller leave the scene character's moveScale at 0.
            Assert.Equal(0f, character.moveScale);

            Do("down Canvas/btn_right");
            Assert.Equal(1f, character.moveScale);
            // Clearing the scene controller's target resets moveScale to 0, and later presses no
            // longer reach the character.
            Do("call Controller ControllableCharacterController.ClearControlTarget");
            Assert.Equal(0f, character.moveScale);
            Do("down Canvas/btn_right");
            Assert.Equal(0f, character.moveScale);
            Assert.Empty(Engine.Errors);
        }

        class Recorded : State
        {
            /// <summary>
            /// Static and shared by every Recorded subclass, so it outlives a single test and is
            /// cleared before use.
            /// </summary>
            public static List<string> log = new List<string>();
            public override void OnEnterState() { log.Add("enter " + GetType().Name); }
            public override void OnExitState() { log.Add("exit " + GetType().Name); }
            public override void Update() { log.Add("update " + GetType().Name); }
        }

        class A : Recorded { }

        class B : Recorded { }

        class Machine : SubStateMachine
        {
            /// <summary>
            /// Only A is registered and entered, so B stays unknown to the machine.
            /// </summary>
            protected override void SetupState()
            {
                AddState<A>();
                ChangeState<A>();
            }
        }

        [Fact]
        public void SubStateMachineIgnoresUnregisteredAndCurrentStates()
        {
            Recorded.log.Clear();
            Machine machine = new Machine();
            machine.Initialize(new GameObject("Owner"));
            machine.Start();
            machine.ChangeState<B>();
            machine.Update();
            machine.ChangeState<A>();
            machine.Update();
            // Start enters A. ChangeState<B> is ignored as unregistered. ChangeState<A> is ignored
            // as current, so there is no exit or re-enter. Both Updates reach A.
            Assert.Equal(new[] { "enter A", "update A", "update A" }, Recorded.log);
        }
    }
}
