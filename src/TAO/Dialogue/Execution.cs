using XNode;

namespace TAO.Dialogue
{
    /// <summary>
    /// 用于描述EntryNode和ChatNode
    /// </summary>
    [System.Serializable]
    public class Execution
    {
    }
}
