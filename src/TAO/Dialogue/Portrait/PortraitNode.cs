using UnityEngine;
using XNode;
namespace TAO.Dialogue.Portrait
{
    /// <summary>
    /// 초상화 관련된 노드들의 상위 노드
    /// </summary>
    public abstract class PortraitNode : NodeSystem.ExecutionNode
    {
        /// <summary>
        /// Left maps to the first PortraitElement child and Right to the second.
        /// </summary>
        public enum TargetPortrait
        {
            Left,
            Right
        }
    }
}
