/*
 * Abstract xNode node whose public Execute and Exit calls forward to subclass hooks, so callers
 * can drive any node without knowing its concrete type.
 */
using UnityEngine;
using XNode;

namespace TAO.NodeSystem
{
    /// <summary>
    /// 실행용 노드
    /// </summary>
    public abstract class ExecutionNode : Node
    {
        protected abstract void OnExecution();
        protected abstract void OnExition();

        public void Execute()
        {
            OnExecution();
        }

        public void Exit()
        {
            OnExition();
        }
    }
}
