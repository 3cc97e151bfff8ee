/*
 * Runs the in-game HUD and overlay canvases as a scene singleton that Instance finds on demand.
 * Awake wires every child reference by fixed hierarchy paths and hides the panels. Each frame
 * Update routes the Escape key by currentMenu and refreshes the day and clock text. Coroutines
 * handle the screen fades, timed hour skips, the death ending and short messages. ShowMessage and
 * ShowMoneyChange share lastRoutine, so only one hide timer runs at a time.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class UImanager : MonoBehaviour
{
    public Text dayText;
    public Text TimerText;
    public Image img_fade;
    public Image img_sleep;
    public Button btn_inven;
    public Button btn_shop;
    public Button btn_noAds;
    private Transform inGame;
    public Inventory inventory;
    public Shop shop;
    private Transform top;
    public Canvas suddenEvent;
    public GameObject suddenButtonGroup;
    public Text suddenEvetQuest;
    public Text suddenEventResult;
    public Text suddenResultText;
    public BackMenu backMenu;
    public GameObject mapTitle;
    public Text seasonHelp;
    private Season saveSeason;
    public Canvas DialogueCanvas;
    public Canvas endingCanvas;
    public Image[] img_ending;
    public GameObject txt_ending;
    public EndingSetText img_imprisonment;
    public Image img_dayNight;
    public GameObject suddenChoice;
    public GameObject suddenResult;
    /// <summary>
    /// Picks what Escape does in GetBackButton. In this class only Init and StateViewOnOff assign
    /// it, so the inventory, shop and back-menu states have to be set by whatever opens those
    /// menus.
    /// </summary>
    public MenuState currentMenu;
    public Text[] txtstate;
    public Canvas stateView;
    public Button btnSuddenExit;
    public eSHOP test;
    public GameObject txt_quest;
    public GameObject txt_reward;
    public Text txt_rewardSucces;
    public Text txt_rewardTime;
    public Text txt_rewardText;
    /// <summary>
    /// Handle of the pending HideQuestClearMessage run, kept so a newer message can cancel it
    /// instead of being hidden early by it.
    /// </summary>
    private Coroutine lastRoutine;

    //instance
    static UImanager _instance = null;
    /// <summary>
    /// Finds the first active UImanager in the scene on first use and caches it; with none present
    /// it logs an error and returns null.
    /// </summary>
    public static UImanager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(UImanager)) as UImanager;
                if (_instance == null)
                {
                    Debug.LogError("not");
                }
            }
            return _instance;
        }
    }

    void Awake()
    {
        Init();
    }
    // Start is called before the first frame update
    void Start()
    {
        // Stores the season seen at start; showingSeason only shows the hint when the current
        // season differs from this value, then stores the new one.
        saveSeason = GameSystem.Instance.gameData.season;
    }

    /// <summary>
    /// Updates only the first stateViews entry whose object name equals statname, setting its icon,
    /// label, slider value and then slider range; with no match nothing changes.
    /// </summary>
    public void StateView(string statname, int Danger, string KoreanName, int MaxValue , int value , int MinValue)
    {
        for (int i = 0; i < StateViewChange.Instance.stateViews.Length; i++)
        {
            if (StateViewChange.Instance.stateViews[i].name.Equals(statname))
            {

                StateViewChange.Instance.stateViews[i].ChangeIcon(Danger);
                StateViewChange.Instance.stateViews[i].ChangeText(KoreanName);
                StateViewChange.Instance.stateViews[i].SliderValue(value);
                StateViewChange.Instance.stateViews[i].SliderInit(MaxValue, MinValue);
                break;
            }
        }
    }



    /// <summary>
    /// Every reference is resolved by child path under this object, so a renamed or moved child
    /// makes its Find return null and the GetComponent after it throw.
    /// </summary>
    void Init()
    {
        // showingSeason indexes this array by the season's integer value, so the three texts must
        // stay in the order of the Season values.
        seasonText = new string[] { "선선한 가을입니다.", "이 행성의 겨울은 몹시 혹독합니다..", "덥거나, 매우 더운 계절입니다." };

        top = transform.Find("Top");
        img_fade = top.Find("img_fade").GetComponent<Image>();
        img_sleep = top.Find("img_sleep").GetComponent<Image>();

        inGame = transform.Find("inGame");
        img_imprisonment = inGame.Find("imprisonment").GetComponent<EndingSetText>();
        img_imprisonment.isAwake = true;
        inventory = transform.Find("inventory").GetComponent<Inventory>();
        shop = transform.Find("shop").GetComponent<Shop>();

        btn_inven = inGame.Find("btn_inven").GetComponent<Button>();
        // The inventory opens only while the player may interact; the shop button below has no
        // such check and opens the inventory too.
        btn_inven.onClick.AddListener(() =>
        {
            if (PlayerMovement.Instance.CanInteraction())
                inventory.ShowInventory();
        });
        btn_shop = inGame.Find("btn_shop").GetComponent<Button>();
        btn_shop.onClick.AddListener(() =>
        {
            inventory.ShowInventory();
            shop.ShowShop(test);
        });

        btn_noAds = inGame.Find("btn_noAds").GetComponent<Button>();
        // The button starts hidden, but its purchase listener is already attached, so activating
        // it is enough to make it work.
        btn_noAds.gameObject.SetActive(false);
        btn_noAds.onClick.AddListener(() => { AccountManger.Instance.Purchase(); });

        suddenEvent = transform.Find("SuddenEvent").GetComponent<Canvas>();
        suddenEvent.enabled = false;
        suddenButtonGroup = suddenEvent.transform.Find("ChoiceImg/Rightpanel/ButtonPanel").gameObject;
        suddenEvetQuest = suddenEvent.transform.Find("ChoiceImg/Leftpanel/txt_Quest").GetComponent<Text>();
        btnSuddenExit = suddenEvent.transform.Find("ResultImg/Btn_Exit").GetComponent<Button>();
        suddenChoice = suddenEvent.transform.Find("ChoiceImg").gameObject;
        // The result panel is taken as the exit button's parent, so Btn_Exit must stay a direct
        // child of ResultImg.
        suddenResult = btnSuddenExit.transform.parent.gameObject;
        suddenEventResult = suddenResult.transform.Find("Rightpanel/SuddenReuslt").GetComponent<Text>();
        suddenResult.SetActive(false);
        suddenResultText = suddenResult.transform.Find("Leftpanel/txt_Quest").GetComponent<Text>();


        seasonHelp = gameObject.transform.Find("inGame/txt_seasonHelper/Text").GetComponent<Text>();
        seasonHelp.transform.parent.gameObject.SetActive(false);


        DialogueCanvas = transform.Find("Dialog").GetComponent<Canvas>();
        img_dayNight = top.Find("img_dayNight").GetComponent<Image>();
        txt_quest = top.Find("txt_quest").gameObject;
        txt_quest.SetActive(false);
        mapTitle = inGame.Find("mapTitle").gameObject;

        txt_reward = inGame.Find("txt_reward").gameObject;
        txt_reward.SetActive(false);
        txt_rewardSucces = txt_reward.transform.Find("txt_alba").GetComponent<Text>();
        txt_rewardTime = txt_reward.transform.Find("txt_time").GetComponent<Text>();
        txt_rewardText = txt_reward.transform.Find("txt_reward").GetComponent<Text>();

        endingCanvas = transform.Find("Ending").GetComponent<Canvas>();
        txt_ending = endingCanvas.transform.Find("Tab").gameObject;
        // Tab is deactivated before the scan below, and GetComponentsInChildren skips inactive
        // objects by default, so the Images under Tab stay out of img_ending.
        txt_ending.SetActive(false);
        endingCanvas.enabled = false;

        // The collected Images are each hidden here. Ending later shows the one whose name equals
        // the death cause's name.
        img_ending = endingCanvas.transform.GetComponentsInChildren<Image>();
        for (int i = 0; i < img_ending.Length; i++)
            img_ending[i].gameObject.SetActive(false);

        // StateViewInit reads DataManager.Instance.pData during Awake, so that data must already
        // be loaded.
        StateViewInit();

        tutoInteraction = inGame.Find("tuto_interaction").gameObject;

        backMenu = transform.Find("BackMenu").GetComponent<BackMenu>();
        currentMenu = MenuState.none;
    }

    public void UIchange() //UI 갱신 함수
    {
        dayText.text = GameSystem.Instance.gameData.Day.ToString() + " " + GameSystem.Instance.gameData.weekDay.ToString();
        // Shows hours and minutes without zero padding: a Time of 605 gives "10 : 5".
        TimerText.text = (int)(GameSystem.Instance.gameData.Time / 60) + " : " + GameSystem.Instance.gameData.Time % 60;
    }


    void StateViewInit()
    {
        //텍스트 달기
        stateView = transform.Find("StateView").GetComponent<Canvas>();
        stateView.enabled = false;

        // txtstate follows the order of these stat keys, not the order of the panel's children.
        // Entry i holds the Text under the child named after key i and stays null when no child
        // matches.
        var list = new List<string>(DataManager.Instance.pData.stats.Keys);
        txtstate = new Text[transform.Find("StateView/img_back/Panel").childCount];
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = 0; j < txtstate.Length; j++)
            {
                if (list[i].Equals(transform.Find("StateView/img_back/Panel").GetChild(j).name))
                {
                    txtstate[i] = transform.Find("StateView/img_back/Panel").GetChild(j).Find("Text").GetComponent<Text>();
                    break;
                }
            }

        }
    }


    /// <summary>
    /// A request to open is ignored unless PlayerMovement allows interaction, but closing always
    /// works. currentMenu follows, so Escape closes the view.
    /// </summary>
    public void StateViewOnOff(bool isOn)
    {
        if (PlayerMovement.Instance.CanInteraction() && isOn == true)
        {
            stateView.enabled = true;
            currentMenu = MenuState.stat;
        }

        if (isOn == false)
        {
            stateView.enabled = false;
            currentMenu = MenuState.none;
        }
    }

    void Update()
    {
        GetBackButton();
        UIchange();
    }

    public string[] seasonText = new string[] { "선선한 가을입니다.", "이 행성의 겨울은 몹시 혹독합니다..", "덥거나, 매우 더운 계절입니다." };
    public void showingSeason()
    {
        // The hint hides after 3 seconds through Invoke, which finds falseSeason by its name
        // string, so renaming that method stops the hide without any error.
        if (saveSeason != GameSystem.Instance.gameData.season)
        {
            seasonHelp.transform.parent.gameObject.SetActive(true);
            seasonHelp.text = seasonText[(int)GameSystem.Instance.gameData.season];
            saveSeason = GameSystem.Instance.gameData.season;
            Invoke("falseSeason", 3);
        }
    }
    public void falseSeason()
    {
        seasonHelp.transform.parent.gameObject.SetActive(false);
    }

    public void Showending()
    {
        if (!endingCanvas.enabled)
        {

            StartCoroutine(Ending());
        }
    }

    /// <summary>
    /// Marks the player dead, switches to the death music, counts the death both under its cause
    /// and in the total, and saves, all before the 1.5 second fade out. The matching image and the
    /// canvas appear only after the fade.
    /// </summary>
    IEnumerator Ending()
    {
        PlayerMovement.Instance.setLayer("AnimFallDown");
        GameSystem.Instance.isDead = true;
        BGMmanager.Instance.StopAllBGM();
        BGMmanager.Instance.ChangeBGM2(eBGM.dead);
        DataManager.Instance.deadNum[(int)PlayerManager.Instance.Dead]++;
        DataManager.Instance.totalDeadNum++;
        DataManager.Instance.SaveData(true);
        yield return StartCoroutine(FadeOut(1.5f));

        for (int i = 0; i < img_ending.Length; i++)
        {
            if (img_ending[i].name.Equals(PlayerManager.Instance.Dead.ToString()))
            {
                img_ending[i].gameObject.SetActive(true);
                break;
            }
        }

        endingCanvas.enabled = true;
    }

    public void FadeInAndOutWithTime(int _gameHour)
    {
        StartCoroutine(DoFadeInAndOutWithTime(_gameHour));
    }

    /// <summary>
    /// Fades from opaque to clear over animTime seconds. timer grows by deltaTime/animTime each
    /// frame and Lerp clamps it, so the loop ends once timer reaches 1; at 60 fps, animTime 2 takes
    /// about 120 frames. The image is then deactivated.
    /// </summary>
    public IEnumerator FadeIn(float animTime)
    {
        img_fade.gameObject.SetActive(true);
        Color color = img_fade.color;
        float timer = 0.0f;

        color.a = Mathf.Lerp(1, 0, timer);
        while (color.a > 0)
        {
            timer += Time.deltaTime / animTime;

            color.a = Mathf.Lerp(1, 0, timer);
            img_fade.color = color;
            yield return null;
        }
        img_fade.gameObject.SetActive(false);

    }

    /// <summary>
    /// Uses the same timing as FadeIn in reverse. The image is deactivated when opaque, so the
    /// screen shows again at once unless a FadeIn follows and reactivates it.
    /// </summary>
    public IEnumerator FadeOut(float animTime)
    {
        img_fade.gameObject.SetActive(true);
        Color color = img_fade.color;
        float timer = 0.0f;

        color.a = Mathf.Lerp(0, 1, timer);
        while (color.a < 1)
        {
            timer += Time.deltaTime / animTime;

            color.a = Mathf.Lerp(0, 1, timer);
            img_fade.color = color;
            yield return null;
        }
        img_fade.gameObject.SetActive(false);
    }
    /// <summary>
    /// Unlike FadeOut, this leaves img_fade active and opaque, shows img_sleep, and after 0.5
    /// seconds calls the interstitial counter. Nothing here hides either image afterward.
    /// </summary>
    public IEnumerator FadeOutSleep(float animTime)
    {
        img_fade.gameObject.SetActive(true);
        Color color = img_fade.color;
        float timer = 0.0f;

        color.a = Mathf.Lerp(0, 1, timer);
        while (color.a < 1)
        {
            timer += Time.deltaTime / animTime;

            color.a = Mathf.Lerp(0, 1, timer);
            img_fade.color = color;
            yield return null;
        }

        img_sleep.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        AdsManager.Instance.ShowInterstitialCountCall();

    }

    /// <summary>
    /// While the screen is black, game time moves forward by the given hours in minutes, so 3 hours
    /// gives DayReckoning(180). The clock and the day-night cycle are then refreshed before the 2
    /// second fade in.
    /// </summary>
    public IEnumerator DoFadeInAndOutWithTime(int _gameHour)
    {
        yield return StartCoroutine(FadeOut(1.0f));

        GameSystem.Instance.DayReckoning(_gameHour * 60);
        GameSystem.Instance.gameTimer();

        GameSystem.Instance.dayNight.Reset();

        ShowMessage(_gameHour + "시간 경과");

        yield return StartCoroutine(FadeIn(2.0f));

        // endFade is never cleared here, so the same callback runs after every later skip until it
        // is replaced.
        if (endFade != null)
            endFade();
    }

    public void SetActiveMapTitle(bool _acitve, string _title = "")
    {
        mapTitle.gameObject.SetActive(_acitve);
        mapTitle.GetComponentInChildren<Text>().text = _title;
    }

    public void AddTime()
    {
        GameSystem.Instance.gameData.Time += 60;
    }

    public void SetActiveNightImage(bool _isActive)
    {
        img_dayNight.gameObject.SetActive(_isActive);
    }

    /// <summary>
    /// No hide timer is started here, so the box stays until a later message's timer hides it.
    /// </summary>
    public void ShowQuest()
    {
        txt_quest.SetActive(true);
    }
    public void ShowMoneyChange(int _money)
    {
        // Positive amounts get a plus sign and other amounts are shown as they are: 50 gives
        // "+50$", -20 gives "-20$" and 0 gives "0$".
        if (_money > 0)
            txt_quest.GetComponentInChildren<Text>().text = "+" + _money + "$";
        else
            txt_quest.GetComponentInChildren<Text>().text = _money + "$";

        txt_quest.SetActive(true);

        // Stopping the old timer gives the new text its full 2 seconds, instead of vanishing when
        // an earlier timer ends.
        if (lastRoutine != null)
            StopCoroutine(lastRoutine);
        lastRoutine = StartCoroutine(HideQuestClearMessage());
    }
    public void ShowMessage(string _str)
    {
        txt_quest.GetComponentInChildren<Text>().text = _str;
        txt_quest.SetActive(true);

        if (lastRoutine != null)
            StopCoroutine(lastRoutine);
        lastRoutine = StartCoroutine(HideQuestClearMessage());
    }
    public void ShowReward(string succes, string time, string reward)
    {
        txt_rewardSucces.text = succes;
        txt_rewardTime.text = time;
        txt_rewardText.text = reward;

        txt_reward.SetActive(true);
    }

    public delegate void EndFade();
    public EndFade endFade;


    public bool isTuto = false;
    public GameObject tutoInteraction;

    public void ShowTuto()
    {
        isTuto = true;
        tutoInteraction.SetActive(true);
    }

    public void HideTuto()
    {
        isTuto = false;
        tutoInteraction.SetActive(false);
    }

    IEnumerator HideQuestClearMessage()
    {
        yield return new WaitForSeconds(2);

        txt_quest.SetActive(false);
    }

    /// <summary>
    /// Checked every frame from Update. With currentMenu still none, Escape opens the back menu
    /// even if some other panel is showing.
    /// </summary>
    public void GetBackButton()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            switch (currentMenu)
            {
                case MenuState.none:
                    backMenu.ShowBackMenu();
                    break;
                case MenuState.stat:
                    StateViewOnOff(false);
                    break;
                case MenuState.inventory:
                    inventory.HideInventory();
                    break;
                case MenuState.backMenu:
                    backMenu.BackBtn();
                    break;
                case MenuState.shop:
                    shop.ExitShop();
                    break;
                default:
                    break;
            }
        }
    }
}
