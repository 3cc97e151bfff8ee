/*
 * Hierarchical state machine. State supplies lifecycle hooks, and SubStateMachine is a State that
 * owns child states keyed by type and forwards the hooks to them. Subclasses add children in
 * SetupState, which Initialize calls before initializing them. Transitions are requested with
 * ChangeState, which only queues the target; the switch happens in Start or at the start of
 * Update. Because a SubStateMachine is itself a State, machines can nest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TAO.StateMachine
{
    // 상태를 정의하는 역할을 합니다.
    public class State
    {
        protected GameObject gameObject { get; private set; }

        public SubStateMachine owner;

        // 상태머신의 컴포넌트가 초기화되고 실행될때 호출합니다.
        public virtual void Initialize(GameObject machineOwnerGameObject)
        {
            gameObject = machineOwnerGameObject;
        }

        // 상태가 시작될때 호출됩니다. 상태에 대한 초기화를 진행합니다.
        public virtual void OnEnterState()
        {

        }

        // 상태가 끝날때 호출됩니다. 상헤에 관한 마무리를 진행합니다.
        public virtual void OnExitState()
        {

        }

        public virtual void Awake()
        {

        }

        public virtual void Start()
        {

        }

        public virtual void OnDestroy()
        {

        }

        public virtual void Update()
        {

        }

        public virtual void LateUpdate()
        {

        }

        public virtual void FixedUpdate()
        {

        }

    }

    /// <summary>
    /// State를 상속받는 자식 스테이트 입니다.
    /// </summary>
    public class SubStateMachine : State
    {
        Dictionary<System.Type, State> childStateDict = new Dictionary<System.Type, State>();

        State currentState = null;

        State stateToChange = null;

        // 상태가 어떠한 이유로 실행될지에 대한거를 설정해준다.
        protected virtual void SetupState()
        {

        }


        public override void Initialize(GameObject machineOwnerGameObject)
        {
            base.Initialize(machineOwnerGameObject);

            // 상태의 상황에 대한 설정
            SetupState();

            // 상태 전체 Init
            foreach (var item in childStateDict)
            {
                item.Value.Initialize(machineOwnerGameObject);
            }

        }


        public void AddState<T>() where T : State, new()
        {
            State state = new T();
            // One instance per type; adding the same type twice makes Dictionary.Add throw.
            childStateDict.Add(typeof(T), state);

            state.owner = this;
        }

        public void ChangeState<T>() where T : State
        {
            State state = null;

            System.Type type = typeof(T);

            if (childStateDict.TryGetValue(type, out state))
            {
                // Unknown types and the current state are ignored; the latest request before the
                // next check wins.
                if (state != currentState)
                    stateToChange = state;
            }
        }

        // 다음 상태로 변경되었다면 상태를 전환한다.
        private void CheckStateChange()
        {
            if (stateToChange != null)
            {
                if (currentState != null)
                {
                    // The old state exits before the new one enters.
                    currentState.OnExitState();
                }

                currentState = stateToChange;
                currentState.OnEnterState();

                stateToChange = null;
            }
        }

        //상태가 어떠한 이유로 실행될지 설정해준다.
        public sealed override void OnEnterState()
        {
            EnterStateDecision();
        }

        //상태가 어떠한 이유로 끝날지 설정해준다.
        public sealed override void OnExitState()
        {
            // Needs a current child, and drops any pending request as well.
            currentState.OnExitState();
            currentState = stateToChange = null;
        }

        //어떠한 이유 때문에 실행 또는 끝날 수 있다. 자식 상태에서 OnExitState함수를 강제로 호출
        public void ExitSubState()
        {
            ExitStateDecision();
        }


        protected virtual void EnterStateDecision()
        {

        }
        protected virtual void ExitStateDecision()
        {

        }


        public override void Awake()
        {
            foreach (var item in childStateDict)
            {
                item.Value.Awake();
            }
        }

        public override void Start()
        {
            foreach (var item in childStateDict)
            {
                item.Value.Start();
            }

            // Applies a change queued during Awake or Start, so a first state is active before
            // Update.
            CheckStateChange();
        }

        public override void OnDestroy()
        {
            foreach (var item in childStateDict)
            {
                item.Value.OnDestroy();
            }
        }

        public override void Update()
        {
            CheckStateChange();
            // A current state must exist here, so a first ChangeState must be queued before the
            // first Update.
            currentState.Update();
        }

        public override void LateUpdate()
        {
            // There is no pending check here. A change queued by a child during Update takes
            // effect at the next Update, so LateUpdate in the same frame still reaches the old
            // state.
            currentState.LateUpdate();
        }

        public override void FixedUpdate()
        {
            currentState.FixedUpdate();
        }
    }


}
