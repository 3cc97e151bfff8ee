/*
 * Portrait execution node carrying a target side and an active flag. Both of its hooks are empty.
 */
using UnityEngine;
using XNode;
namespace TAO.Dialogue.Portrait
{
    public class PortraitActiveNode : PortraitNode
    {
        [Input] public NodeSystem.ConnType.ExecutionConn exec;
        public TargetPortrait target;
        public bool active;

        protected override void OnExecution()
        {

        }

        protected override void OnExition()
        {

        }
    }
}
