using UnityEngine;

namespace TAO
{
    // 조정 가능한 플레이어 캐릭터를 나타냅니다.
    public class ControllablePlayerCharacter : ControllableCharacter
    {
        // 현재 설정된 이동 배율을 나타냅니다. 전체 값은 -1.0f부터 +1.0f까지 범위 제한되며,
        // 양수 값은 우측 방향으로 이동함을 나타냅니다.
        [Range( -1.0f, 1.0f )]
        public float moveScale;

        // 강체를 나타냅니다.
        private Rigidbody2D rigidbodyComp;

        // 스프라이트 렌더러를 나타냅니다.
        private SpriteRenderer spriteComp;

        // 상태 머신을 나타냅니다.
        private PlayerCharacterStateMachine stateMachine;



        // [유니티 이벤트 함수] Awake
        private void Awake()
        {
            // 관련 컴포넌트들을 가져옵니다.
            this.rigidbodyComp = this.GetComponent<Rigidbody2D>();
            // The sprite can sit on a child object, so children are searched too.
            this.spriteComp = this.GetComponentInChildren<SpriteRenderer>();

            // 상태 머신을 초기화합니다.
            this.stateMachine = new PlayerCharacterStateMachine();
            // The state machine must get the GameObject before its own Awake runs. Each Unity
            // callback below is forwarded to it in the same phase.
            this.stateMachine.Initialize( this.gameObject );
            this.stateMachine.Awake();
        }

        // [유니티 이벤트 함수] Start
        private void Start()
        {
            this.stateMachine.Start();
        }

        // [유니티 이벤트 함수] OnDestroy
        private void OnDestroy()
        {
            this.stateMachine.OnDestroy();
        }

        // [유니티 이벤트 함수] Update
        private void Update()
        {
            this.stateMachine.Update();
        }

        // [유니티 이벤트 함수] Late Update
        private void LateUpdate()
        {
            this.stateMachine.LateUpdate();
        }

        // [유니티 이벤트 함수] Fixed Update
        private void FixedUpdate()
        {
            this.stateMachine.FixedUpdate();
        }

        // [상속 이벤트] 이동 배율을 변경했을 때 호출됩니다.
        protected override void OnChangeMoveScale( float scale )
        {
            base.OnChangeMoveScale( scale );
            // Only the inspector Range limits the value to -1 to 1. Values passed in here are
            // stored without clamping. The sign gives the direction, with positive meaning right.
            this.moveScale = scale;
        }

        // [상속 이벤트] 상호 작용하였을 때 호출됩니다.
        protected override void OnInteraction()
        {
            // The base hook is empty, so an interaction currently has no effect here.
            base.OnInteraction();
        }
    }
}
