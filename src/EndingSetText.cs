/*
 * Runs the ending screen. On enable it shows the in-game day and time and types endingText into
 * txtDead one letter every 0.1 seconds. The count field links typing and taps: the first Clikc
 * call stops typing and shows the full text, and a later one returns to scene 0. Finishing the
 * typing sets count to 2, so the next tap leaves at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndingSetText : MonoBehaviour
{
    [TextArea]
    public string endingText;
    public Text txtDay;
    public Text txtDead;

    /// <summary>
    /// When true, OnEnable skips the typing effect.
    /// </summary>
    [HideInInspector] public bool isAwake = false;

    int count = 0;
    Coroutine sentence;

    void setDay()
    {
        string day = GameSystem.Instance.gameData.Day.ToString();
        // Time is read as minutes: 615 gives 10시 15분. Minutes are not zero-padded, so 605 shows
        // 5분.
        string hour = ((int)GameSystem.Instance.gameData.Time / 60).ToString();
        string minute = ((int)GameSystem.Instance.gameData.Time % 60).ToString();
        txtDay.text = day + "일 " + hour + "시 " + minute + "분 ";
    }

    public void Awake()
    {
        // Replaces any assigned references with the child objects named txt_Day and txt_Dead.
        txtDay = transform.Find("txt_Day").GetComponent<Text>();
        txtDead = transform.Find("txt_Dead").GetComponent<Text>();
    }

    void OnEnable()
    {
        setDay();
        if (!isAwake)
            sentence = StartCoroutine(Sentence());
    }
    public void Restart()
    {
        AdsManager.Instance.ShowInterstitial();
        StartCoroutine(LoadYourAsyncScene());
    }

    IEnumerator LoadYourAsyncScene()
    {
        // Loads build index 0 and yields each frame until loading finishes.
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(0);
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }

    public void Clikc()
    {
        count++;

        if (count == 1)
        {
            // The coroutine may never have started when isAwake skipped it, hence the null check.
            if (sentence != null) StopCoroutine(sentence);
            txtDead.text = endingText;
            UImanager.Instance.txt_ending.SetActive(true);
        }
        else if (count >= 2)
        {
            AdsManager.Instance.StopBanner();
            BGMmanager.Instance.ChangeBGM2(eBGM.basic);
            SceneManager.LoadScene(0);
        }


    }

    public IEnumerator Sentence()
    {
        txtDead.text = string.Empty;
        foreach (char letter in endingText.ToCharArray())
        {
            // A tap sets count above zero, which ends the typing loop early.
            if (count > 0)
                break;
            txtDead.text += letter;
            yield return new WaitForSeconds(0.1f);
        }
        count = 2;
        UImanager.Instance.txt_ending.SetActive(true);
    }
    public void TouchText()
    {
        
        UImanager.Instance.txt_ending.SetActive(true);
    }
}
