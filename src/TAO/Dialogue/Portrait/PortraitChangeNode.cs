/*
 * Shows the portrait interface and sets the sprite on the target side, hiding the images on the
 * other side.
 */
using UnityEngine;
using XNode;
namespace TAO.Dialogue.Portrait
{
    /// <summary>
    /// 초상화를 변경해주는 노드
    /// </summary>
    public class PortraitChangeNode : PortraitNode
    {
        [Input] public NodeSystem.ConnType.ExecutionConn exec;
        public TargetPortrait target;
        public Sprite portraitSprite;

        /// <summary>
        /// Hides the whole portrait interface when this execution ends.
        /// </summary>
        protected override void OnExition()
        {
            var intf = SingletonMonoBehaviour<DialoguePanel>.instance.GetDialogueInterface<PortraitInterface>();
            intf.gameObject.SetActive(false);
        }

        protected override void OnExecution()
        {
            var intf = SingletonMonoBehaviour<DialoguePanel>.instance.GetDialogueInterface<PortraitInterface>();
            intf.gameObject.SetActive(true);

            // Relies on child order: element 0 is treated as the left portrait and element 1 as
            // the right. Fewer than two PortraitElement children would throw here.
            var elements = intf.transform.GetComponentsInChildren<PortraitElement>();
            if (target == TargetPortrait.Left)
            {
                elements[0].transform.Find("Images").gameObject.SetActive(true);
                elements[0].SetPortraitImage(portraitSprite);
                elements[1].transform.Find("Images").gameObject.SetActive(false);
            }
            else
            {
                elements[1].transform.Find("Images").gameObject.SetActive(true);
                elements[1].SetPortraitImage(portraitSprite);
                elements[0].transform.Find("Images").gameObject.SetActive(false);
            }
        }
    }
}
