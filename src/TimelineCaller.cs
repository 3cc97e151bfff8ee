/*
 * Exposes one-argument public methods that forward to TimelineManager and MapManager; both sleep
 * calls also set GameSystem's sleep flags and duration and play timeline 8.
 */
using UnityEngine;

/// <summary>
/// 타임라인에서 각자의 캐릭터를 호출하는 클래스
/// </summary>
public class TimelineCaller : MonoBehaviour
{
    public void Calltimeline(int nextTimelineIndex)
    {
        TimelineManager.Instance.PlayTimeline(nextTimelineIndex);
    }
    public void StopTimeline()
    {
        TimelineManager.Instance.StopTimeline();
    }

    /// <summary>
    /// Differs from DoSleepOutSide only in isOutSleep; sleepTime is assigned after PlayTimeline has
    /// already started timeline 8.
    /// </summary>
    public void DoSleep(int time)
    {
        GameSystem.Instance.isSleep = true;
        GameSystem.Instance.isOutSleep = false;
        TimelineManager.Instance.PlayTimeline(8);
        GameSystem.Instance.sleepTime = time;
    }
    public void DoSleepOutSide(int time)
    {
        GameSystem.Instance.isSleep = true;
        GameSystem.Instance.isOutSleep = true;
        TimelineManager.Instance.PlayTimeline(8);
        GameSystem.Instance.sleepTime = time;
    }

    public void Restarttimeline()
    {
        TimelineManager.Instance.RestartTimelineDialogue();
    }

    public void MapChange(int mapNum)
    {
        MapManager.Instance.ChangeMap(mapNum);
    }
}
