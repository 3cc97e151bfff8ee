/*
 * When this answer is clicked, picks one reward from values by weighted chance and swaps the
 * choice panel for the result panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class SuddenButton : MonoBehaviour
{
    public int number;
    public List<int[]> values = new List<int[]>();
    public void ClickButton()
    {
        List<float> weightList = new List<float>();
        for (int i = 0; i < values.Count; i++)
        {
            // Turns the percentage into a weight: pairs {3,70} and {4,30} give 0.7 and 0.3, and
            // the index Choose returns selects that pair's reward.
            weightList.Add((float)values[i][1]*0.01f);
        }
        float[] weights = weightList.ToArray();
        UImanager.Instance.suddenChoice.SetActive(false);
        UImanager.Instance.suddenResult.SetActive(true);
        SuddenEvent.Instance.Setresult(values[(int)GameSystem.Instance.Choose(weights)][0].ToString());
    }

}
