using TAO.NodeSystem;
using XNode;

namespace TAO.NodeSystem.ConnType
{
    /// <summary>
    /// Execution Node 연결
    /// </summary>
    [System.Serializable]
    public class ExecutionConn
    {
    }
}
