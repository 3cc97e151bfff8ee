/*
 * Checks map objects. The door talk opens the room and updates the door, the sofa and mapSet01. A
 * continued game keeps the door's graph and triggers closeDoor whenever the room is shown.
 * ObjectDialog picks graphs by index and state. The cat patrol turns at its limits and freezes
 * during a sudden event. Job texts hide after one to two seconds.
 */
using System.Collections.Generic;
using Example;
using TAO.Dialogue;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Job 24: object states and dialogues, the room's door, the patrol, job texts.</summary>
    public class Job24ObjectTest : GameTest
    {
        // Map parts, found under MapManager (maps other than the current one are inactive).
        static GameObject Part(string path)
        {
            // GameObject.Find only finds active objects, so MapManager is found first and its
            // transform.Find reaches inactive children.
            return GameObject.Find("MapManager").transform.Find(path).gameObject;
        }

        static ObjectDialog Talk(string path)
        {
            return Part(path).GetComponent<ObjectDialog>();
        }

        [Fact]
        public void DoorTalkOpensTheRoom()
        {
            GameWithPlayerFree();
            ObjectDialog door = Talk("Map_01/door");
            ObjectDialog sofa = Talk("Map_01/sofa");
            Animator anim = door.GetComponentInChildren<Animator>();
            GameObject player = GameObject.Find("Player");
            // Places the player at x 5, where the interaction button reaches the door. It then
            // runs 0.2 seconds so the door can be detected.
            player.transform.position = new Vector3(5f, player.transform.position.y, 0f);
            Engine.Run(0.2f);

            Do("click Canvas/inGame/btn_interaction");
            Assert.Same(Dialogues.DoorFirst, IngameDialogue.Instance.dialogueGraph);
            // Tapping advances the door talk. Three seconds let the following door and map changes
            // play out.
            TapChat();
            Engine.Run(3f);
            Assert.Equal(1, door.currentDialogIndex);
            Assert.Same(Dialogues.DoorOut, door.GetDialogGraph());
            Assert.Equal(1, sofa.currentDialogIndex);
            Assert.Equal(1, (int)DataManager.Instance.mapSet01);
            Assert.True(anim.GetBool("openDoor"));
            Assert.False(anim.GetBool("closeDoor"));
            Assert.False(door.gameObject.activeInHierarchy);

            // in a continued game the opened door shows closed as MapSetting01 sets it, from the first show of the room
            DataManager.Instance.SaveData(false);
            Game();
            Assert.Same(Dialogues.DoorOut, Talk("Map_01/door").GetDialogGraph());
            anim = Talk("Map_01/door").GetComponentInChildren<Animator>();
            Assert.True(anim.GetBool("closeDoor"));
            // Resetting the trigger means the closeDoor seen after the map changes comes from
            // showing the room again, not from loading it.
            anim.ResetTrigger("closeDoor");
            Do("call TimelineCaller TimelineCaller.MapChange 0");
            Engine.Run(4f);
            Do("call TimelineCaller TimelineCaller.MapChange 1");
            Engine.Run(4f);
            Assert.True(anim.GetBool("closeDoor"));
            Assert.False(anim.GetBool("openDoor"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void DialogueIndexRulesPerObject()
        {
            Game();
            // Map_00 is inactive off its map, so it is enabled to reach the passerby and the cat.
            Part("Map_00").SetActive(true);
            Assert.Same(Dialogues.Bed, Talk("Map_01/bed").GetDialogGraph());
            ObjectDialog box = Talk("Map_01/mailbox");
            Assert.Same(Dialogues.BoxRent, box.GetDialogGraph());
            // Locking the player's house switches the mailbox to its locked graph.
            DataManager.Instance.playerHouseLock = true;
            Assert.Same(Dialogues.BoxLocked, box.GetDialogGraph());

            foreach (string path in new[] { "Map_00/passerby", "Map_01/sofa", "Map_01/door" })
            {
                ObjectDialog talk = Talk(path);
                Assert.Same(talk.dialogueGraph[0], talk.GetDialogGraph());
                talk.GetComponent<ObjectState>().ChangeState();
                talk.GetComponent<ObjectState>().ChangeState();
                Assert.Equal(1, talk.currentDialogIndex);
                HashSet<DialogueGraph> seen = new HashSet<DialogueGraph>();
                // Sixty calls collect the returned graphs. They must equal exactly the
                // dialogueDefault set, so at index 1 the picks come only from those defaults, and
                // each default must show up within sixty tries.
                for (int i = 0; i < 60; i++)
                    seen.Add(talk.GetDialogGraph());
                Assert.Equal(new HashSet<DialogueGraph>(talk.dialogueDefault), seen);
            }
        }

        [Fact]
        public void PatrolTurnsAtItsLimitsAndStopsDuringAnEncounter()
        {
            Game();
            Part("Map_00").SetActive(true);
            Transform cat = Part("Map_00/cat").transform;
            SpriteRenderer sprite = cat.GetComponent<SpriteRenderer>();
            // Starting at -4.9, after one second the cat is at -4.7..-4.5 with flipX set, so it
            // turned at the left limit and moved right. The right side mirrors this from 4.9.
            cat.position = new Vector3(-4.9f, cat.position.y, 0f);
            Engine.Run(1f);
            Assert.True(sprite.flipX);
            Assert.InRange(cat.position.x, -4.7f, -4.5f);

            cat.position = new Vector3(4.9f, cat.position.y, 0f);
            Engine.Run(1f);
            Assert.False(sprite.flipX);
            Assert.InRange(cat.position.x, 4.5f, 4.7f);

            // During a sudden event the cat's x must not change at all.
            GameSystem.Instance.isSuddenEvent = true;
            float x = cat.position.x;
            Engine.Run(1f);
            Assert.Equal(x, cat.position.x);
        }

        [Fact]
        public void JobTextsHideAfterOneToTwoSeconds()
        {
            Game();
            Transform texts = GameObject.Find("Canvas/Alba/Txt_Alba").transform;
            foreach (Transform text in texts)
                text.gameObject.SetActive(true);
            // All texts are still on at 0.95 seconds and all off by 2.05 seconds, so each hides
            // within that window.
            Engine.Run(0.95f);
            foreach (Transform text in texts)
                Assert.True(text.gameObject.activeSelf);
            Engine.Run(1.1f);
            foreach (Transform text in texts)
                Assert.False(text.gameObject.activeSelf);
        }
    }
}
