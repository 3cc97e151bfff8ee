/*
 * Handles the player's interaction range. Trigger callbacks pick a tagged object as the current
 * target (collObj) and show a matching prompt, and PlayerInput turns the target into an item use,
 * an NPC conversation or an object dialogue. ShowDialogue starts a DialogueAgent on a graph and
 * uses PlayerManager.Instance.isDia as a one-at-a-time lock, which also pauses target tracking in
 * OnTriggerStay2D. The three prompt children are found in Start, so the prompt methods need Start
 * to have run.
 */
using System.Collections.Generic;
using UnityEngine;
using TAO.Dialogue;

namespace TAO.Dialogue
{
    public class IngameDialogue : MonoBehaviour // 다이얼로그 사용을 가능하게 함. 인게임 한정 스크립트
    {
        /// <summary>
        /// Found in the scene on first access; logs an error and returns null if there is none.
        /// </summary>
        private static IngameDialogue _instance = null;
        public static IngameDialogue Instance //인게임 다이얼로그 호출용 인스턴스
        {
            get {
                if (_instance == null) //None일때
                {
                    _instance = FindObjectOfType(typeof(IngameDialogue)) as IngameDialogue;//인스턴스를 가져옴.

                    if (_instance == null) {     //이게 여기서 null이면
                        Debug.LogError("not");
                    }
                }
                return _instance;
            }
        }
        public DialogueGraph dialogueGraph;
        public DialogueAgent agent;
        public bool isColl; //다이얼로그 대화상대를 찾았는지 체크
        public GameObject collObj; //다이얼로그 대화상대
        /// <summary>
        /// Chat interface under DialoguePanel, cached the first time input needs it; its active
        /// state tells whether a chat is open.
        /// </summary>
        public GameObject isDialogue; //현재 다이얼로그가 작동중인가

        /// <summary>
        /// Prompt children: default, door, and a sudden prompt that blocks SetActiveInteraction
        /// while it is shown.
        /// </summary>
        private GameObject interactionDoor;
        private GameObject interactionDefault;
        private GameObject interactionSudden;

        private void Start() {
            interactionDefault = transform.Find("interactionDefault").gameObject;
            interactionDoor = transform.Find("interactionDoor").gameObject;
            interactionSudden = transform.Find("interactionSudden").gameObject;
        }

        public void ResetCollObj() {
            collObj = null;
        }
        /// <summary>
        /// Ignored while PlayerManager.isDia is set. It sets that flag before activating a new
        /// agent on the graph, so a second call during a conversation is dropped.
        /// </summary>
        public void ShowDialogue(DialogueGraph Graph) //다이얼로그 출력. 누구랑 말하냐는 CollObj로 파악
        {
            if (!PlayerManager.Instance.isDia) {
                dialogueGraph = Graph;

                agent = new DialogueAgent();
                agent.SetTargetGraph(dialogueGraph);
                PlayerManager.Instance.isDia = true;
                agent.Activate();

            }
        }

        /// <summary>
        /// Items are used directly. NPCs with NpcIDdata go to NPcManager, and other objects show
        /// their ObjectDialog graph, both only while no chat is open. The tutorial branch runs even
        /// when CanInteraction is false, and then hides the tutorial.
        /// </summary>
        public void PlayerInput() {
            if (PlayerMovement.Instance.CanInteraction()) {
                if (isColl) {
                    if (isDialogue == null) {
                        isDialogue = GameObject.Find("DialoguePanel").transform.Find("DefaultChatInterface(Clone)").gameObject;
                    }

                    if (collObj.CompareTag("interactionItem")) {
                        UsedItem();
                    } else if (!isDialogue.activeSelf) {
                        if (collObj.GetComponent<NpcIDdata>()) {
                            NpcIDdata npcID = collObj.GetComponent<NpcIDdata>();
                            NPcManager.Instance.DialogueStart(npcID.id, npcID.isRandom);
                        } else {
                            ObjectDialog objectDialog = collObj.GetComponent<ObjectDialog>();
                            ShowDialogue(objectDialog.GetDialogGraph());
                        }
                    }
                }
            }

            if (UImanager.Instance.isTuto == true && isColl == true) {
                if (isDialogue == null) {
                    isDialogue = GameObject.Find("DialoguePanel").transform.Find("DefaultChatInterface(Clone)").gameObject;
                }

                if (!isDialogue.activeSelf) {
                    ObjectDialog objectDialog = collObj.GetComponent<ObjectDialog>();
                    ShowDialogue(objectDialog.GetDialogGraph());
                    UImanager.Instance.HideTuto();
                }
            }
        }

        public void UsedItem() {
            List<string> keys = new List<string>(DataManager.Instance.pData.stats.Keys);

            for (int i = 0; i < keys.Count; i++) {
                // Applies -100 to every stat but temp and hurt (usedItem is not for them), each
                // clamped to its own range.
                if (keys[i].Equals("temp") || keys[i].Equals("hurt")) continue;
                DataManager.Instance.pData.stats[keys[i]].usedItem(-100);
                UImanager.Instance.UIchange();
            }
        }

        /// <summary>
        /// Skipped during dialogue. While the current target stays inside, its prompt is restored
        /// only if both normal prompts are hidden; any other tagged object becomes the new target.
        /// </summary>
        void OnTriggerStay2D(Collider2D collision) //다이얼로그 범위 안에 들어왔을때
        {
            if (PlayerManager.Instance.isDia) {
                return;
            }

            if (collObj == collision.gameObject) { //나왔을때 없앨 때와 사라짐 겹침.
                if(!interactionDefault.activeSelf && !interactionDoor.activeSelf) {
                    if (collision.CompareTag("interactionItem") || collision.CompareTag("interactionNPC") || collision.CompareTag("interactionObj") || collision.CompareTag("interactionNPC") || collision.CompareTag("AlbaNPC")) {
                        SetActiveInteraction(true);
                    } else if (collision.CompareTag("interactionDoor")) {
                        SetActiveInteraction(true, true);
                    }
                }

                return;
            }

            if (collision.CompareTag("interactionItem")) { //아이템의 경우
                SetActiveInteraction(true);
                collObj = collision.gameObject;
                isColl = true;
            } else if (collision.CompareTag("interactionNPC") || collision.CompareTag("interactionObj") || collision.CompareTag("AlbaNPC")) { //npc, 사물
                SetActiveInteraction(true);
                collObj = collision.gameObject;
                isColl = true;
            } else if (collision.CompareTag("interactionDoor")) { //문, 효과를 구분하기 위함
                SetActiveInteraction(true, true);
                collObj = collision.gameObject;
                isColl = true;
            }
        }
        /// <summary>
        /// Only the current target leaving clears it; other colliders exiting are ignored.
        /// </summary>
        private void OnTriggerExit2D(Collider2D collision) {
            if (collObj != null) {
                if (collObj == collision.gameObject) {
                    if (isColl == true) {
                        SetActiveInteraction(false);
                        collObj = null;
                        isColl = false;
                    }
                }
            }
        }

        /// <summary>
        /// Hides the prompt while interaction is blocked outside the tutorial, but keeps the
        /// target.
        /// </summary>
        private void Update() {
            if (collObj != null) {
                if (!PlayerMovement.Instance.CanInteraction() && !UImanager.Instance.isTuto) {
                    SetActiveInteraction(false);
                }
                // A target that was deactivated never fires a trigger exit, so it is dropped here
                // instead, with its prompt.
                if (!collObj.activeSelf) {
                    SetActiveInteraction(false);
                    collObj = null;
                    isColl = false;
                }
            }
        }

        /// <summary>
        /// Toggles every child of the current target; collObj must be set.
        /// </summary>
        private void SetActiveCollChild(bool isActive) { //자식 끄고 키고
            for (int i = 0; i < collObj.transform.childCount; i++) {
                collObj.transform.GetChild(i).gameObject.SetActive(isActive);
            }
        }

        public void PlayerCollInit() {
            isColl = false;
            collObj = null;
        }

        /// <summary>
        /// Needs collObj set; NPCs end through NPcManager and other objects through their
        /// ObjectDialog.
        /// </summary>
        public void ShowObjectExitDialog() {
            if (collObj.GetComponent<NpcIDdata>()) {
                NPcManager.Instance.exitDialogue();
            } else {
                collObj.GetComponent<ObjectDialog>().ShowExitDialog();
            }
        }

        /// <summary>
        /// Every call is ignored while the sudden prompt is visible. Otherwise all prompts are
        /// hidden, and then the door or default one is shown if isActive.
        /// </summary>
        public void SetActiveInteraction(bool isActive, bool isDoor = false) {
            if (interactionSudden.activeSelf) {
                return;
            }

            interactionDefault.SetActive(false);
            interactionDoor.SetActive(false);
            interactionSudden.SetActive(false);

            if (isActive) {
                if (isDoor) {
                    interactionDoor.SetActive(true);
                } else {
                    interactionDefault.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Hides the normal prompts and shows the sudden one, which locks SetActiveInteraction
        /// until HideInteractionSudden.
        /// </summary>
        public void ShowInteractionSudden() {
            interactionDefault.SetActive(false);
            interactionDoor.SetActive(false);
            interactionSudden.SetActive(true);
        }

        public void HideInteractionSudden() {
            interactionSudden.SetActive(false);
        }
    }
}
