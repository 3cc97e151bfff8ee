using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Manages the script panel.
/// </summary>
public class ScriptPanel : MonoBehaviour
{
    Text text;

    /// <summary>
    /// Caches the first Text under this object, inactive ones included.
    /// </summary>
    void Awake()
    {
        text = GetComponentInChildren<Text>(true);
    }

    public void SetScript(string script)
    {
        text.text = script;
    }
}
