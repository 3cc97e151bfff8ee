using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Choice button that ChoiceInterface spawns: text shows on its Text, a click calls
/// onClickAction.
/// </summary>
public class ActionBindButton : MonoBehaviour
{
    public Action onClickAction;

    public string text
    {
        get { return GetComponentInChildren<Text>().text; }
        set { GetComponentInChildren<Text>().text = value; }
    }

    void Awake()
    {
        // The action is read at click time, so it may be set after the button is made.
        GetComponent<Button>().onClick.AddListener(() => { onClickAction(); });
    }
}
