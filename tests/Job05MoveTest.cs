/*
 * Checks walking and interaction driven by the on-screen buttons under Canvas/inGame. Holding
 * btn_left or btn_right moves the Player frame by frame at the SPD speed, flips its sprite and
 * sets the Walking animator flag. Meanwhile IngameDialogue.collObj follows whatever the player
 * overlaps and decides which prompt child shows. btn_interaction then opens that object's talk,
 * uses a floor item at once, or hands an NPC to its own dialogue. An open menu freezes movement,
 * hides the prompt and disables interaction until it closes.
 */
using Example;
using TAO.Dialogue;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Job 5: walking by the movement buttons, the prompts, the interact button.</summary>
    public class Job05MoveTest : GameTest
    {
        /// <summary>The player; after GameWithPlayerFree() it stands free at x 3 in the room.</summary>
        static GameObject Player { get { return GameObject.Find("Player"); } }

        static float X { get { return Player.transform.position.x; } }
        static bool Flipped { get { return Player.GetComponent<SpriteRenderer>().flipX; } }
        static bool Walking { get { return Player.GetComponent<Animator>().GetBool("Walking"); } }
        /// <summary>
        /// Prompt children are looked up by name under the Player; an unknown name fails at
        /// .gameObject before activeSelf is read.
        /// </summary>
        static bool Prompt(string name) { return Player.transform.Find(name).gameObject.activeSelf; }

        [Fact]
        public void WalkingLeftToTheMailboxAndInteractingOpensItsTalk()
        {
            GameWithPlayerFree();
            // SPD is read from the player data so the expected distance follows whatever speed the
            // game is set to.
            float spd = DataManager.Instance.pData.SPD;
            Do("down Canvas/inGame/btn_left");
            Engine.Run(1f);
            // 21 frames of 0.05 s
            Assert.InRange(X, 3f - spd * 1.05f - 0.01f, 3f - spd * 1.05f + 0.01f);
            // flipX true means the sprite faces left.
            Assert.True(Flipped);
            Assert.True(Walking);
            AudioSource step = BGMmanager.Instance.MoveSound;
            Assert.True(step.isPlaying);
            Assert.Equal("walk", step.lastOneShotClip.name);
            // The walk ends overlapping the mailbox, which becomes collObj and shows the default
            // prompt.
            Assert.Equal("mailbox", IngameDialogue.Instance.collObj.name);
            Assert.True(Prompt("interactionDefault"));

            Do("up Canvas/inGame/btn_left");
            Do("click Canvas/inGame/btn_interaction");
            // With movement released, the interact button opens the mailbox's BoxRent graph.
            Assert.Same(Dialogues.BoxRent, IngameDialogue.Instance.dialogueGraph);
            Assert.Equal("(집세 고지서가 붙어 있다. 다음 집세는 500$.)", ChatLine);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void RightFacesRightStopsAtTheMapEdgeAndReleaseStops()
        {
            GameWithPlayerFree();
            // Facing left first makes the right press's unflip observable.
            PlayerManager.Instance.FlipPlayer(true);
            Do("down Canvas/inGame/btn_right");
            Assert.False(Flipped);
            // Three seconds would carry the player past the room, so x ends clamped at the right
            // edge.
            Engine.Run(3f);
            // the room spans x -3 to 6
            Assert.Equal(6f, X, 3);
            Do("up Canvas/inGame/btn_right");
            Assert.False(Walking);
            Assert.False(Flipped);
            // After release the player is moved to x 4; half a second later it is still there, so
            // no motion carries on.
            Player.transform.position = new Vector3(4f, Player.transform.position.y, 0f);
            Engine.Run(0.5f);
            Assert.Equal(4f, X, 3);
        }

        [Fact]
        public void StandsStillWhileBusyAndWalksOnAfter()
        {
            GameWithPlayerFree();
            Do("down Canvas/inGame/btn_left");
            Engine.Run(1f);
            // The inventory opens mid-walk while btn_left is still held down.
            Do("click Canvas/inGame/btn_inven");
            float x = X;
            Engine.Run(1f);
            // The position must match exactly: no movement at all happens while the menu is open.
            Assert.Equal(x, X);
            Assert.False(Walking);
            // near the mailbox, the prompt hides and interact does nothing while the menu is open
            Assert.Equal("mailbox", IngameDialogue.Instance.collObj.name);
            Assert.False(Prompt("interactionDefault"));
            Do("click Canvas/inGame/btn_interaction");
            Assert.False(PlayerManager.Instance.isDia);

            // Closing the menu resumes the walk, because the left button was never released.
            Do("click Canvas/inventory/btn_close");
            Engine.Run(0.5f);
            Assert.True(X < x);
            Assert.True(Walking);
            Assert.True(Prompt("interactionDefault"));
        }

        [Fact]
        public void PromptsByKindAndInteractTalksToNpcsOrUsesAnItem()
        {
            GameWithPlayerFree();
            // a door shows the door prompt; leaving it clears the prompt and the target
            Player.transform.position = new Vector3(5f, Player.transform.position.y, 0f);
            Engine.Run(0.2f);
            Assert.True(Prompt("interactionDoor"));
            Assert.False(Prompt("interactionDefault"));
            Player.transform.position = new Vector3(3f, Player.transform.position.y, 0f);
            Engine.Run(0.2f);
            Assert.False(Prompt("interactionDoor"));
            // Leaving the door sets collObj back to null, not just the prompt.
            Assert.Null(IngameDialogue.Instance.collObj);

            // the item on the street's floor is used at once: every need drops by 100, temp stays
            Do("call TimelineCaller TimelineCaller.MapChange 0");
            Engine.Run(4f);
            Player.transform.position = new Vector3(12f, Player.transform.position.y, 0f);
            Engine.Run(0.2f);
            Assert.True(Prompt("interactionDefault"));
            // Hunger at 150 ends at 50 after the item, and temp stays at 36.
            DataManager.Instance.pData.stats["hunger"].SetValue(150);
            Do("click Canvas/inGame/btn_interaction");
            Assert.Equal(50f, DataManager.Instance.pData.stats["hunger"].value);
            Assert.Equal(36f, DataManager.Instance.pData.stats["temp"].value);
            // Using an item opens no talk.
            Assert.False(PlayerManager.Instance.isDia);

            // an NPC talks through NPcManager: the landlord on the street
            Player.transform.position = new Vector3(1f, Player.transform.position.y, 0f);
            Engine.Run(0.2f);
            // Standing at x 1 on the street overlaps npc_5, whose interaction opens a dialogue
            // graph named 5_normal0.
            Assert.Equal("npc_5", IngameDialogue.Instance.collObj.name);
            Do("click Canvas/inGame/btn_interaction");
            Assert.Equal("5_normal0", IngameDialogue.Instance.dialogueGraph.name);
            Assert.True(PlayerManager.Instance.isDia);
        }
    }
}
