using System;
using System.Collections.Generic;

/// <summary>
/// 호감도. like 는 쌓인 점수, levelPoint 는 CSV LikePoint 의 {점수, 레벨} 쌍 (점수 오름차순).
/// </summary>
[Serializable]
public class NpcLike
{
    public int like;
    public List<int[]> levelPoint = new List<int[]>();

    /// <summary>
    /// The last level whose points have been reached; 0 before the first pair.
    /// </summary>
    public int getLevel()
    {
        int level = 0;
        for (int i = 0; i < levelPoint.Count; i++)
        {
            if (like >= levelPoint[i][0])
            {
                level = levelPoint[i][1];
            }
        }
        return level;
    }
}
