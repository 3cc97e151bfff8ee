/*
 * Shows one line of dialogue, with the speaker's name on either the left or the right name plate.
 * Pointer clicks are passed on to whatever methods are subscribed to permit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TAO.Dialogue
{
    public class ChatInterface : DialogueInterface, IPointerClickHandler
    {
        public delegate void ChatInterfacePermitDelegate();

        private Text txt_Lname;
        private Text txt_Rname;
        // 对话内容文本
        private Text txt_dialog;

        public ChatInterfacePermitDelegate permit;

        private void Awake()
        {
            // Transform.Find returns null when a child path is missing, so each of these paths
            // must exist or Awake throws.
            txt_Lname = transform.Find("img_leftNamebg/txt_name").GetComponent<Text>();
            txt_Rname = transform.Find("img_rightNamebg/txt_name").GetComponent<Text>();
            txt_dialog = transform.Find("txt_dialog").GetComponent<Text>();
        }
        
        /// <summary>显示对话内容</summary>
        public void SetChat(string chatString, string _name, bool isRight)
        {
            txt_dialog.text = chatString;

            // Only one name plate is visible at a time, and the plate is the parent of the name
            // text, so hiding it hides the name too.
            txt_Lname.transform.parent.gameObject.SetActive(!isRight);
            txt_Rname.transform.parent.gameObject.SetActive(isRight);
            if (!isRight)
                txt_Lname.text = _name;
            else
                txt_Rname.text = _name;
        }

        /// <summary>修改文字颜色</summary>
        public void SetColor(Color c)
        {
            txt_dialog.color = c;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Null when nothing is subscribed, so a click then does nothing; ChatNode subscribes
            // its Permit here when it is entered.
            if (permit != null)
                permit();
        }
    }
}
