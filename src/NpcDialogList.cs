/*
 * Holds DialogueGraph references, one per public field, and has no methods or logic of its own.
 * Code that starts one of these conversations gets it by reading the matching field on an instance
 * of this component, so renaming or removing a field breaks every such reader.
 */
using UnityEngine;
using TAO.Dialogue;

//퀘스트 대화 모음 (NPcManager, MethodCaller)
public class NpcDialogList : MonoBehaviour
{
    public DialogueGraph Q005_2;
    public DialogueGraph Q009;
    public DialogueGraph Q010;
    public DialogueGraph Q010_1;
    public DialogueGraph Q010_2;
    public DialogueGraph Q010_3;
    public DialogueGraph Q011;
    public DialogueGraph Q011_1;
    public DialogueGraph Q011_2;
    public DialogueGraph Q011_3;
    public DialogueGraph Q012;
    public DialogueGraph Q013;
    public DialogueGraph Q013_1;
    public DialogueGraph Q013_2;
    public DialogueGraph Q014;
    public DialogueGraph Q014_1;
    public DialogueGraph Q014_2;
    public DialogueGraph Q014_3;
    public DialogueGraph Q014_4;
    public DialogueGraph Q014_5;
    public DialogueGraph Q014_learnSteel;
}
