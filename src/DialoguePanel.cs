/*
 * Singleton root of the dialogue UI that finds its script, portrait and choice child panels once
 * in Awake, inactive ones included, and exposes them read-only.
 */
using UnityEngine;

/// <summary>
/// Manages the dialogue panel.
/// </summary>
public class DialoguePanel : SingletonMonoBehaviour<DialoguePanel>
{
    public ScriptPanel scriptPanel { get; private set; }
    public PortraitPanel portraitPanel { get; private set; }
    public ChoicePanel choicePanel { get; private set; }

    protected override void Awake()
    {
        base.Awake();

        scriptPanel = GetComponentInChildren<ScriptPanel>(true);
        portraitPanel = GetComponentInChildren<PortraitPanel>(true);
        choicePanel = GetComponentInChildren<ChoicePanel>(true);
    }
}
