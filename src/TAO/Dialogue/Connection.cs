using System;
using XNode;

namespace TAO.Dialogue
{
    /// <summary>
    /// 连线用于ChatNode和ChoiceNode的输入输出
    /// </summary>
    [Serializable]
    public class Connection
    {
    }
}
