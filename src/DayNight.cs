/*
 * Drives the scene's day/night visuals from the game clock in minutes, where 1020 is 17:00 and
 * 1200 is 20:00. Start counts the children of every changeList transform and calls Reset, which
 * sets the neon sprite alpha and switches those children on or off for the current time.
 * ChangeDayAndNight takes the time from its caller and fades the neon alpha over the dusk window
 * (1020–1200) and the dawn window (300–480). Once per change it starts a coroutine that switches
 * the night-light children one at a time. The shared turnOnLight flag keeps each switch from
 * repeating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DayNight : MonoBehaviour
{
    public Transform[] changeList;
  
    public Image nightSprite;
    public SpriteRenderer[] neonDarkList;
    /// <summary>
    /// Stores the minutes elapsed since the current fade window opened.
    /// </summary>
    public float changeValue;

    /// <summary>
    /// Sets the fade length in minutes. With 120, the dusk alpha reaches 1 at 1140; Mathf.Lerp
    /// clamps t, so it stays at 1 until 1200.
    /// </summary>
    public float changedTime = 120f;
    bool turnOnLight;

    Color night = new Color(0, 0, 0, 1);
    Color nightAlpha = new Color(0, 0, 0, 1);
    Color neonAlpha = new Color(255, 255, 255, 1);

    /// <summary>
    /// Used to spread the one-by-one switching over a quarter of changedTime.
    /// </summary>
    int totalObjectsNum;
    
    public void Start()
    {
        for (int i = 0; i < changeList.Length; i++)
        {
            totalObjectsNum += changeList[i].childCount;
        }
        Reset();
    }
    public void Reset()
    {
        // Inside the fade windows neither branch runs, so the sprites keep their current color
        // until ChangeDayAndNight sets it.
        if(GameSystem.Instance.gameData.Time <= 300 || GameSystem.Instance.gameData.Time >= 1200)
        {
            neonAlpha.a = 1;
            for (int i = 0; i < neonDarkList.Length; ++i)
                neonDarkList[i].color = neonAlpha;
        }
        else if(GameSystem.Instance.gameData.Time >=480 && GameSystem.Instance.gameData.Time <= 1020)
        {
            neonAlpha.a = 0;
            for (int i = 0; i < neonDarkList.Length; ++i)
                neonDarkList[i].color = neonAlpha;
        }

        bool isNightLight = false;

        if (GameSystem.Instance.gameData.Time <= 390 || GameSystem.Instance.gameData.Time > 1100)
        {
            isNightLight = true;
        }
        if (GameSystem.Instance.gameData.Time > 390 && GameSystem.Instance.gameData.Time <= 1100)
        {
            isNightLight = false;
        }
        // Syncing the flag here stops ChangeDayAndNight from starting a switch that Reset has
        // already done.
        turnOnLight = isNightLight;
        for (int i=0;i< changeList.Length;i++)
        {
            for (int j = 0; j < changeList[i].childCount; j++)
                changeList[i].GetChild(j).gameObject.SetActive(isNightLight);
        }
       
    }

    public void ChangeDayAndNight(float timer)
    {
        if (timer > 1020 && timer < 1200)
        {
            changeValue = (timer - 1020);
            // At timer 1080, changeValue is 60 and t is 0.5, giving alpha 0.5.
            neonAlpha.a = Mathf.Lerp(0, 1, changeValue / changedTime);
            for (int i = 0; i < neonDarkList.Length; ++i)
                neonDarkList[i].color = neonAlpha;

            // Lights switch on after 1110, so they are fully on once the neon fade has finished.
            if(timer > 1110 && !turnOnLight)
            {
                StartCoroutine(TurnNightLight(true)); 
                turnOnLight = true;
            }
        }
        else if (timer > 300 && timer < 480)
        {
            changeValue = (timer - 300);
            neonAlpha.a = Mathf.Lerp(1, 0, changeValue / changedTime);
            for (int i = 0; i < neonDarkList.Length; ++i)
                neonDarkList[i].color = neonAlpha;

            if (timer > 390 && turnOnLight)
            {
                StartCoroutine(TurnNightLight(false));
                turnOnLight = false;
            }
        }
    }

    IEnumerator TurnNightLight(bool turnOn)
    {
        // With changedTime 120 and 40 children, each step waits 0.75 seconds, about 30 seconds in
        // all.
        float time = (changedTime * 0.25f) / totalObjectsNum;
        for(int i=0;i<changeList.Length;i++)
        {
            for(int j=0;j< changeList[i].childCount;j++)
            {
                changeList[i].GetChild(j).gameObject.SetActive(turnOn);
                yield return new WaitForSeconds(time); 
            }
        }
    }
}
