using UnityEngine;

public class OpenDoor : MonoBehaviour
{
    public ObjectState_door door;

    /// <summary>
    /// Unity calls this on every enable, so the animation replays whenever the object is
    /// re-enabled.
    /// </summary>
    private void OnEnable()
    {
        door.ShowOpenAnim(); // 자기 자신의 도어가 열린 상태로 저장 된 후 오픈됐다는 상황을 표시
    }
}
