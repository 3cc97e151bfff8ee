/*
 * Title screen controller. Awake fixes the window at 1280x720 and 60 fps, looks up child UI by
 * name, hides the menu and popups, and reads the stored isNewGame flag; Start wires the buttons.
 * Tapping start signs the player in through the UM game services client when needed, then shows
 * the menu. The new and continue buttons both end in StartGame, which shows a loading overlay and
 * loads build index 1 asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;
using SA.CrossPlatform.GameServices;
using SA.Foundation.Templates;

public class StartSceneMenu : MonoBehaviour
{
    private Button btn_tabStart;
    private Button btn_new;
    private Button btn_continue;

    private Transform popup;
    private Transform popup_newGame;

    private Transform fingerArrow;
    private GameObject darkBG;
    private GameObject img_title;
    private GameObject load;
    


    private Text txt_version;

    private bool isNewGame = true;

    private static StartSceneMenu _instance = null;
    public static StartSceneMenu Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(StartSceneMenu)) as StartSceneMenu;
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
        Screen.SetResolution(1280, 720, false);
        Application.targetFrameRate = 60;
        popup = transform.Find("popup");
        popup.gameObject.SetActive(false);

        img_title = transform.Find("img_title").gameObject;

        txt_version = transform.Find("txt_version").GetComponent<Text>();
        txt_version.text = "v " + Application.version;

        btn_new = transform.Find("btn_new").GetComponent<Button>();
        btn_continue = transform.Find("btn_continue").GetComponent<Button>();
        btn_new.gameObject.SetActive(false);
        btn_continue.gameObject.SetActive(false);
        fingerArrow = transform.Find("fingerArrow");
        fingerArrow.gameObject.SetActive(false);
        darkBG = transform.Find("darkBG").gameObject;
        darkBG.SetActive(false);
        popup_newGame = transform.Find("popup_newGame");
        popup_newGame.gameObject.SetActive(false);
        // Defaults to true when nothing is stored. While true, the continue button stays hidden
        // and New starts without confirmation.
        isNewGame = ObscuredPrefs.GetBool("isNewGame", true);

        load = transform.Find("load").gameObject;
        load.SetActive(false);
    }

   

   

    void Start()
    {
        // Captured once; the tap handler reads its sign-in state at the moment of each tap.
        UM_iSignInClient client = UM_GameService.SignInClient;

        btn_tabStart = transform.Find("btn_tabStart").GetComponent<Button>();
        btn_tabStart.onClick.AddListener(() => {
            if(client.PlayerInfo.State==UM_PlayerState.SignedIn)
            {
                ShowMenu();
            }
            else
            {
                // On failure the menu stays hidden and a popup asks the player to check the
                // network and retry. Tapping start again repeats the sign-in.
                client.SingIn((result) => {
                    //login complete callback

                    if (result.IsSucceeded == true)
                    {
                        ShowMenu();

                    }
                    else
                    {
                        ShowPopup("로그인이 안됬어요.\n네트워크 환경을 확인 하고\n다시 시도해주세요.");
                    }

                });
            }
           

        });

        btn_new = transform.Find("btn_new").GetComponent<Button>();
        btn_new.onClick.AddListener(()=> {
            
            // The arrow moves to the pressed button before the action runs.
            fingerArrow.localPosition = new Vector2(fingerArrow.localPosition.x, btn_new.transform.localPosition.y);
            // With a stored game, starting over needs confirmation through popup_newGame, whose
            // yes button calls StartGame(true).
            if (isNewGame)
            {
                StartGame(true);
            }
            else
            {
                ShowPopupNewGame();
            }
            
        });
        btn_continue = transform.Find("btn_continue").GetComponent<Button>();
        btn_continue.onClick.AddListener(() => {

            fingerArrow.localPosition = new Vector2(fingerArrow.localPosition.x, btn_continue.transform.localPosition.y);
            StartGame(false);
        });

        Button btn_popup = popup.Find("Button").GetComponent<Button>();
        btn_popup.onClick.AddListener(() => {
            popup.gameObject.SetActive(false);
        });

        Button btn_yes = popup_newGame.Find("btn_yes").GetComponent<Button>();
        btn_yes.onClick.AddListener(() => {
            StartGame(true);
        });

        Button btn_no = popup_newGame.Find("btn_no").GetComponent<Button>();
        btn_no.onClick.AddListener(() => {
            popup_newGame.gameObject.SetActive(false);
        });
    }

    public void ShowMenu()
    {
        btn_tabStart.gameObject.SetActive(false);
        img_title.gameObject.SetActive(false);
        // The arrow starts on New and moves to Continue when a stored game makes Continue visible.
        fingerArrow.localPosition = new Vector2(fingerArrow.localPosition.x, btn_new.transform.localPosition.y);
        fingerArrow.gameObject.SetActive(true);
        btn_new.gameObject.SetActive(true);
        if (!isNewGame)
        {
            fingerArrow.localPosition = new Vector2(fingerArrow.localPosition.x, btn_continue.transform.localPosition.y);
            btn_continue.gameObject.SetActive(true);
        }
        darkBG.SetActive(true);

    }

    public void ShowPopup(string str)
    {
        popup.transform.Find("txt_popup").GetComponent<Text>().text = str;
        popup.gameObject.SetActive(true);
    }

    public void ShowPopupNewGame()
    {
        popup_newGame.gameObject.SetActive(true);
    }

    void Update()
    {
        // Escape closes whichever popups are open; if both are open, one press closes both.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (popup.gameObject.activeSelf)
            {
                popup.gameObject.SetActive(false);
            }

            if (popup_newGame.gameObject.activeSelf)
            {
                popup_newGame.gameObject.SetActive(false);
            }
        }
    }

    public void StartGame(bool _isNewGame) 
    {
        // Only a new game writes the flag; continuing leaves the stored value as it is.
        if (_isNewGame)
        {
            ObscuredPrefs.SetBool("isNewGame", true);
        }
        load.SetActive(true);
        StartCoroutine(LoadYourAsyncScene());
    }

    IEnumerator LoadYourAsyncScene()
    {
        // The coroutine yields every frame until the scene at build index 1 finishes loading.
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(1);
        // Wait until the asynchronous scene fully loads
        while (!asyncLoad.isDone)
        {
           
            yield return null;
        }
    }


   
    
}
