/*
 * xNode graph node that writes its text to the Unity console at the chosen severity when executed.
 * The exec input port links it into an execution chain, and its exit hook does nothing.
 */
using TAO.NodeSystem.ConnType;
using UnityEngine;
using XNode;

namespace TAO.NodeSystem
{
    /// <summary>
    ///  Only Debug 
    /// </summary>
    public class DebugLogNode : ExecutionNode
    {
        // 인풋
        [Node.Input] public ExecutionConn exec;

        // 유형, 로그
        public LogType logType;
        /// <summary>
        /// TextArea gives the message a multi-line box in the Inspector.
        /// </summary>
        [TextArea]
        public string log;

        // 실행
        protected override void OnExecution()
        {
            // A logType value outside the three cases logs nothing.
            switch(logType)
            {
                case LogType.Log:
                UnityEngine.Debug.Log(log);
                break;

                case LogType.LogWarning:
                UnityEngine.Debug.LogWarning(log);
                break;

                case LogType.LogError:
                UnityEngine.Debug.LogError(log);
                break;
            }

        }
        // 종료(Exit)
        protected override void OnExition()
        {

        }

        // 로그 유형
        public enum LogType
        {
          Log, LogWarning, LogError
        }

    }
}
