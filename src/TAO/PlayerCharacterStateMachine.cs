/*
 * Sets up the player character's state machine: the idle and walk states are registered, then idle
 * is made the starting state.
 */
using TAO.StateMachine;
using UnityEngine;

namespace TAO
{
    public class PlayerCharacterStateMachine : SubStateMachine
    {
        // 상태생성(AddState), 처음상태설정(ChangeState)
        protected override void SetupState()
        {
            AddState<PlayerCharacterIdle>();
            AddState<PlayerCharacterWalk>();
            ChangeState<PlayerCharacterIdle>();
        }
    }
}
