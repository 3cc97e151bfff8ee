/*
 * Ends a dialogue by hiding the portraits and clearing the player's dialogue flag.
 */
using XNode;
namespace TAO.Dialogue
{
    [Node.NodeTint("#d80011")]
    public class ExitNode : DialogueNode
    {
        [Input] public Connection input;

        public override void OnEnterNode()
        {
            var intf = SingletonMonoBehaviour<DialoguePanel>.instance.GetDialogueInterface<PortraitInterface>();
            intf.gameObject.SetActive(false);
            PlayerManager.Instance.isDia = false;

            // Rechecks the map's activated objects only when the player can currently interact.
            if (PlayerMovement.Instance.CanInteraction())
                MapManager.Instance.CheckActivatedObjects();
        }

        public override void Trigger()
        {

        }
    }
}
