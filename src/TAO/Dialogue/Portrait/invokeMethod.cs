/*
 * Portrait execution node that runs a serialized UnityEvent when executed. Nothing happens on
 * exit.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using XNode;
namespace TAO.Dialogue.Portrait
{
    [System.Serializable]
    public class invokeMethod : PortraitNode
    {
        [Input] public NodeSystem.ConnType.ExecutionConn exec;
        [SerializeField]
        public UnityEvent Method;

        protected override void OnExition()
        {

        }

        /// <summary>
        /// Runs every listener assigned in the inspector, in their listed order.
        /// </summary>
        protected override void OnExecution()
        {
            Method.Invoke();
        }
    }
}
