/*
 * Drives a stats panel. On Awake it collects the StateViewIcon children and builds one
 * slider-and-text entry for each child of the "stats" object. BoxChange later refreshes those
 * entries from the player data in DataManager and returns an icon sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StateViewChange : MonoBehaviour
{
    public Sprite[] stateIcon;

    public StateViewIcon[] stateViews;


    public List<stats> stat;

    public GameObject obj_stats;



    private static StateViewChange _instance = null;

    public static StateViewChange Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(StateViewChange)) as StateViewChange;
                if (_instance == null)
                {
                    Debug.LogError("not");
                }
            }
            return _instance;
        }
    }



    public void Awake()
    {

        stateViews = transform.GetComponentsInChildren<StateViewIcon>();

        obj_stats = gameObject.transform.Find("stats").gameObject;

        initStat();
    }

    private void initStat() 
    {
        stat = new List<stats>();
        for (int i = 0; i < obj_stats.transform.childCount; i++) 
        {
            stats stat_ = new stats();
            stat_.statSlider = obj_stats.transform.GetChild(i).transform.Find("Slider").GetComponent<Slider>();
            // Unity's Slider clamps its value to this range, so a stat of 130 shows a full bar
            // while changeSlider still writes "130" to the text.
            stat_.statSlider.maxValue = 100;
            stat_.statText = stat_.statSlider.GetComponentInChildren<Text>();
            stat.Add(stat_);
        }
    }

    public Sprite BoxChange( int level)
    {
        stat[0].changeSlider(DataManager.Instance.pData.STR);
        stat[1].changeSlider(DataManager.Instance.pData.LUK);
        stat[2].changeSlider(DataManager.Instance.pData.FRI);
        // SPD is a float scaled by ten and truncated, so 1.25 shows as 12. This method needs at
        // least five stat rows and a valid level index.
        stat[3].changeSlider((int)(DataManager.Instance.pData.SPD*10));
        stat[4].changeSlider(DataManager.Instance.pData.karma);

        return stateIcon[level];
    }

}
[System.Serializable]
public class stats
{
    public Text statText;
    public Slider statSlider;
    public void changeSlider(int value) 
    {
        statSlider.value = value;
        statText.text = value.ToString();
    }

}
