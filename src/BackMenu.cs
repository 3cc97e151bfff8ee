/*
 * Pause menu on a Canvas that starts disabled. ShowBackMenu freezes time and enables it,
 * HideBackMenu restores both, and BackBtn closes open popups before hiding the menu. Awake wires
 * each button to a confirmation popup or an external link. Confirming load or new game stops the
 * music, restarts the basic background track, resets the time scale and loads scene 1
 * asynchronously behind a loading overlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BackMenu : MonoBehaviour
{
    Button btn_load;
    Button btn_newGame;
    Button btn_rate;
    Button btn_sendMail;
    Button btn_like;
    Button btn_exit;

    Transform popup_load;
    Transform popup_newGame;
    Transform popup_exit;

    GameObject load;
    Text txt_version;

    bool isNoPopup;

    private void Awake()
    {
        // Disabling only the Canvas keeps the object and its listeners active while the menu is
        // invisible.
        GetComponent<Canvas>().enabled = false;

        btn_load = transform.Find("btn_load").GetComponent<Button>();
        btn_load.onClick.AddListener(() => ShowPopupLoad());



        btn_newGame = transform.Find("btn_newGame").GetComponent<Button>();
        btn_newGame.onClick.AddListener(() => ShowPopupNewGame());

        btn_rate = transform.Find("btn_rate").GetComponent<Button>();
        btn_rate.onClick.AddListener(() => RateUs());

        btn_sendMail = transform.Find("btn_sendMail").GetComponent<Button>();
        btn_sendMail.onClick.AddListener(() => SendMail());

        btn_like = transform.Find("btn_like").GetComponent<Button>();
        btn_like.onClick.AddListener(() => Like());

        btn_exit = transform.Find("btn_exit").GetComponent<Button>();
        btn_exit.onClick.AddListener(() => ShowPopupExit());



        // Each popup's yes and no buttons are wired once here, and the popup starts hidden. Yes on
        // new game passes true, while yes on load passes false.
        popup_newGame = transform.Find("popup_newGame");
        popup_newGame.Find("btn_yes").GetComponent<Button>().onClick.AddListener(() => StartGame(true));
        popup_newGame.Find("btn_no").GetComponent<Button>().onClick.AddListener(() => popup_newGame.gameObject.SetActive(false));
        popup_newGame.gameObject.SetActive(false);

        popup_exit = transform.Find("popup_exit");
        popup_exit.Find("btn_yes").GetComponent<Button>().onClick.AddListener(() => Application.Quit());
        popup_exit.Find("btn_no").GetComponent<Button>().onClick.AddListener(() => popup_exit.gameObject.SetActive(false));
        popup_exit.gameObject.SetActive(false);

        popup_load = transform.Find("popup_load");
        popup_load.Find("btn_yes").GetComponent<Button>().onClick.AddListener(() => StartGame(false));
        popup_load.Find("btn_no").GetComponent<Button>().onClick.AddListener(() => popup_load.gameObject.SetActive(false));
        popup_load.gameObject.SetActive(false);

        load = transform.Find("load").gameObject;
        load.SetActive(false);

        txt_version = transform.Find("txt_version").GetComponent<Text>();
        // Shows the build version from player settings.
        txt_version.text = Application.version;
    }

    private void Start()
    {
    }


    /////////////////////////////////
    // 버튼 함수
    /////////////////////////////////
    public void ShowPopupLoad()
    {
        popup_load.gameObject.SetActive(true);
    }

    public void ShowPopupNewGame()
    {
        popup_newGame.gameObject.SetActive(true);
    }

    public void ShowPopupExit()
    {
        popup_exit.gameObject.SetActive(true);
    }

    /// <summary>
    /// Order: stop both music channels, start the basic track, undo the pause freeze, mark a new
    /// game if asked, then load.
    /// </summary>
    public void StartGame(bool _isNewGame)
    {
        BGMmanager.Instance.StopAllBGM();

        //기본 BGM 재생
        BGMmanager.Instance.ChangeBGM2(eBGM.basic);
        // timeScale is global and survives scene loads, so the 0 set by ShowBackMenu must be
        // undone here.
        Time.timeScale = 1f;
        if (_isNewGame)
        {
            //뉴 게임
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("isNewGame", true);
        }
        load.SetActive(true);
        StartCoroutine(LoadYourAsyncScene());
    }

    IEnumerator LoadYourAsyncScene()
    {
        // Loads build index 1. The loop only waits, and nothing runs after completion here.
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(1);

        // Wait until the asynchronous scene fully loads
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }

    public void ShowBackMenu()
    {
        // Freezing time pauses scaled gameplay while the menu is open.
        Time.timeScale = 0f;
        // Records the open menu in UImanager, and HideBackMenu sets it back to none.
        UImanager.Instance.currentMenu = MenuState.backMenu;
        GetComponent<Canvas>().enabled = true;
    }
    public void HideBackMenu()
    {
        Time.timeScale = 1f;
        UImanager.Instance.currentMenu = MenuState.none;
        GetComponent<Canvas>().enabled = false;
    }

    public void BackBtn()
    {
        // Starts by assuming no popup is open. Each open popup is closed and clears the flag, so
        // one back press closes every open popup and only a press with none open hides the menu.
        isNoPopup = true;
        if (popup_exit.gameObject.activeSelf)
        {
            popup_exit.gameObject.SetActive(false);
            isNoPopup = false;
        }
        if (popup_newGame.gameObject.activeSelf)
        {
            popup_newGame.gameObject.SetActive(false);
            isNoPopup = false;
        }
        if (popup_load.gameObject.activeSelf)
        {
            popup_load.gameObject.SetActive(false);
            isNoPopup = false;
        }

        if (isNoPopup)
        {
            HideBackMenu();
        }
    }

    public void RateUs()
    {
        // Opens the store listing through a market scheme link.
        Application.OpenURL("market://details?id=com.example.game");
    }

    public void Like()
    {
        // Opens an external web page.
        Application.OpenURL("https://www.facebook.com/example-page/");
    }

    public void SendMail()
    {
        string email = "support@mail.example";
        // Subject and body are escaped so non-ASCII text and line breaks survive the mailto link.
        // The body appends the device model and OS.
        string subject = EscapeURL("[나홀로 외계인] 버그 리포트 / 기타 문의사항");
        string body = EscapeURL("이 곳에 내용을 작성해주세요." + "\n\n\n\n________" +
            "Device Model : " + SystemInfo.deviceModel + "\n\n" +
            "Device OS : " + SystemInfo.operatingSystem + "\n\n" +
            "________");
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);

    }
    private string EscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
}
