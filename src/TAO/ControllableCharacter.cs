using UnityEngine;
using UnityEngine.Assertions;

namespace TAO
{
    // 단순 통제 대상을 나타냅니다.
    [DisallowMultipleComponent]
    public class Controllable : MonoBehaviour
    {
        // [내부 이벤트] 통제 대상을 설정합니다.
        public void SetOwner( Controller owner )
        {
            // Forwards to a virtual hook that is empty here.
            OnSetControllerOwner( owner );
        }

        // [내부 이벤트] 통제 대상을 해제합니다.
        public void ClearOwner()
        {
            OnClearControllerOwner();
        }

        // [내부 이벤트] 통제 대상을 설정 받았을 때 호출됩니다.
        protected virtual void OnSetControllerOwner( Controller owner )
        {
        }

        // [내부 이벤트] 통제 대상을 해제 당했을 때 호출됩니다.
        protected virtual void OnClearControllerOwner()
        {
        }
    }

    // 조정 가능한 플레이어 캐릭터를 나타냅니다.
    public class ControllableCharacter : Controllable
    {
        // [내부 이벤트] 이동 배율을 변경합니다.
        public void ChangeMoveScale( float scale )
        {
            // Forwards to the virtual hook, so subclasses decide what the scale does.
            OnChangeMoveScale( scale );
        }

        // [내부 이벤트] 상호 작용을 수행합니다.
        public void Interaction()
        {
            OnInteraction();
        }

        // [내부 이벤트]
        protected virtual void OnChangeMoveScale( float scale )
        {
        }

        // [내부 이벤트]
        protected virtual void OnInteraction()
        {
        }
    }

    // 조정 가능한 캐릭터의 조정자를 나타냅니다.
    public class ControllableCharacterController : Controller
    {
        // 초기에 연결될 대상입니다.
        public Controllable defaultTarget;

        // 현재 조종되고 있는 대상입니다.
        private ControllableCharacter currentTarget;



        // [유니티 이벤트 함수] 첫 갱신 전에 호출됩니다.
        private void Start()
        {
            // Without a default target, the controller has no target, and move and interaction
            // calls are ignored.
            if( this.defaultTarget != null )
            {
                this.SetControlTarget( this.defaultTarget );
            }
        }

        public void SetMoveScale( float scale )
        {
            if( this.currentTarget != null )
            {
                this.currentTarget.ChangeMoveScale( scale );
            }
        }
        public void InvokeInteraction()
        {
            if (this.currentTarget != null)
            {
                this.currentTarget.Interaction();
            }
        }

        // [상속 이벤트] 조정자의 통제 대상을 설정했을 때 호출됩니다.
        protected override void OnSetControlTarget( Controllable target )
        {
            // A target that is not a ControllableCharacter throws InvalidCastException here. That
            // happens before SetOwner runs.
            this.currentTarget = (ControllableCharacter)target;
        }

        // [상속 이벤트] 조정자의 통제 대상을 해제했을 때 호출됩니다.
        protected override void OnClearControlTarget()
        {
            // The move scale is set to 0 before the target is released, so the character doesn't
            // keep moving with no controller.
            this.currentTarget.ChangeMoveScale( 0.0f );
            this.currentTarget = null;
        }
    }

    // 일반적인 조정자를 나타냅니다.
    public class Controller : MonoBehaviour
    {
        // 통제 대상을 나타냅니다.
        private Controllable controlTarget;



        // [내부 이벤트] 통제 대상을 설정합니다.
        public void SetControlTarget( Controllable target )
        {
            // Order: store the target, let the subclass take it, then tell the target its owner. A
            // null target throws when SetOwner is called.
            this.controlTarget = target;
            this.OnSetControlTarget( target );
            this.controlTarget.SetOwner( owner: this );
        }

        // [내부 이벤트] 통제 대상을 해제합니다.
        public void ClearControlTarget()
        {
            // Throws if no target is set. The target is told first, then the subclass hook runs
            // while controlTarget is still set.
            this.controlTarget.ClearOwner();
            this.OnClearControlTarget();
            this.controlTarget = null;
        }

        // [상속 이벤트] 조정자의 통제 대상을 설정했을 때 호출됩니다.
        protected virtual void OnSetControlTarget( Controllable target )
        {
        }

        // [상속 이벤트] 조정자의 통제 대상을 해제했을 때 호출됩니다.
        protected virtual void OnClearControlTarget()
        {
        }
    }
}
