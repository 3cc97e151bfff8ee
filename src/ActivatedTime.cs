/*
 * Shows or hides its own GameObject from the in-game minute-of-day clock and weekday. Nothing
 * happens until CheckActivate is called, and SetActive is called only when the state changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class ActivatedTime : MonoBehaviour
{
    public int activeOnTime;
    public int activeOffTime;
    public Week[] closedDay;

    private bool isActive = false;

    public void CheckActivate()
    {
        // This is a same-day window, with hours times 60 compared against minutes. For example, 9
        // and 18 give 540 ≤ Time < 1080.
        if (activeOnTime < activeOffTime)
        {
            if (GameSystem.Instance.gameData.Time >= activeOnTime * 60 && GameSystem.Instance.gameData.Time < (activeOffTime * 60))
            {
                isActive = true;
            }
            else
                isActive = false;
        }
        else
        {
            // This window wraps past midnight: on 22 and off 6 is active from 1320 to 1439 or from
            // 0 to 359. Equal on and off hours fall here and are active all day.
            if (GameSystem.Instance.gameData.Time >= activeOnTime * 60 && GameSystem.Instance.gameData.Time < 1440 ||
                GameSystem.Instance.gameData.Time >= 0f && GameSystem.Instance.gameData.Time < activeOffTime * 60)
            {
                isActive = true;
            }
            else
                isActive = false;
        }
        // A closed weekday overrides the time window.
        for (int i = 0; i < closedDay.Length; i++)
        {
            if (GameSystem.Instance.gameData.weekDay == closedDay[i])
            {
                isActive = false;
                break;
            }
        }
        if (isActive != this.gameObject.activeSelf)
            gameObject.SetActive(isActive);
    }
}
