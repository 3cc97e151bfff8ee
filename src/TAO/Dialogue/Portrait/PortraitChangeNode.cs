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
        /// On exit the whole portrait interface is hidden, not only this side.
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

            // Expects at least two PortraitElement children. The first found is Left and the
            // second is Right.
            var ports = intf.transform.GetComponentsInChildren<PortraitElement>();
            if (target == TargetPortrait.Left)
            {
                // Showing one side hides the other side's Images child, so only one portrait is
                // visible.
                ports[0].transform.Find("Images").gameObject.SetActive(true);
                ports[0].SetPortraitImage(portraitSprite);
                ports[1].transform.Find("Images").gameObject.SetActive(false);
            }
            else
            {
                ports[1].transform.Find("Images").gameObject.SetActive(true);
                ports[1].SetPortraitImage(portraitSprite);
                ports[0].transform.Find("Images").gameObject.SetActive(false);
            }
        }
    }
}
