/*
 * Switches the game between maps, which are the child objects of this manager and are addressed by
 * their child index. Awake deactivates every map and picks a start map and a player position.
 * Start activates that map through InitMap. ChangeMap checks the target's closed days and opening
 * hours, plus a quest flag for map 8, before running FadeAndChangeMap. FadeAndChangeMap and
 * NotFadeMapChange run the same steps: they move the player, run the season and weather hooks,
 * swap the active map, refit the Cinemachine confiner and lens, then play the entrance dialogue
 * for content maps.
 */
using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using TAO.Dialogue;

public class MapManager : MonoBehaviour
{
    private static MapManager _instance = null;
    public static MapManager Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = FindObjectOfType(typeof(MapManager)) as MapManager;
                if (null == _instance)
                {
                    Debug.LogError("not");
                }
            }
            return _instance;
        }

    }

    /// <summary>
    /// A map number is its child order: mapList[n] is the nth child, so numbers such as 1, 8, 10
    /// and 11 are indexes into this list.
    /// </summary>
    public List<GameObject> mapList = new List<GameObject>();

    /// <summary>
    /// Gathered from the children, inactive ones included, and re-evaluated by
    /// CheckActivatedObjects.
    /// </summary>
    public List<ActivatedTime> ActiveChangedObjects = new List<ActivatedTime>();

    public CinemachineConfiner VCamConfiner;
    public CinemachineVirtualCamera VCam;

    public int currentMapNum;

    public DialogueGraph closedMap;

    /// <summary>
    /// Set to true only while a map change is running; during FadeAndChangeMap this spans both
    /// fades.
    /// </summary>
    public bool isMapChange = false;

    void Awake()
    {
        // Every map starts inactive, so only the one InitMap turns on is shown.
        for (int i = 0; i < this.transform.childCount; i++)
        {
            mapList.Add(this.transform.GetChild(i).gameObject);
            mapList[i].SetActive(false);
            GetComponentsInChildren<ActivatedTime>(true, ActiveChangedObjects);
        }

        // Map 11 at x 10.75 or map 1 at x 2.192; the player's y is kept and z is set to -1.
        if (DataManager.Instance.isOutSleep)
        {
            currentMapNum = 11;
            PlayerMovement.Instance.transform.position = new Vector3(10.75f, PlayerMovement.Instance.transform.position.y, -1);
        }
        else
        {
            currentMapNum = 1;
            PlayerMovement.Instance.transform.position = new Vector3(2.192f, PlayerMovement.Instance.transform.position.y, -1);
        }
    }
    void Start()
    {
        // currentMapNum is passed as both the old and the new map here, and InitMap's ordering
        // leaves it active.
        InitMap(currentMapNum);
        StartCoroutine(UImanager.Instance.FadeIn(2));
        WeatherManager.Instance.WeatherLayer(mapList[currentMapNum].GetComponent<MapData>().isHaveContent);

        CheckActivatedObjects();
    }
    

    public Bounds CurrentMapSize()
    {
        // This is the same collider that InitMap and the change methods give the confiner as its
        // bounding shape.
        return mapList[currentMapNum].GetComponent<PolygonCollider2D>().bounds;
    }

    public void ChangeMap(int _nextMapNum)
    {
        // The day and hour check runs first. Map 8 additionally needs q012Clear. Both kinds of
        // failure show the closedMap dialogue.
        if (CheckMapEntrance(_nextMapNum))
        {
            if(_nextMapNum == 8)
            {
                if (DataManager.Instance.q012Clear) 
                {
                    StartCoroutine(FadeAndChangeMap(_nextMapNum));
                }
                else
                {
                    IngameDialogue.Instance.ShowDialogue(closedMap);
                }
                return;
            }
            
            StartCoroutine(FadeAndChangeMap(_nextMapNum));
        }
        else
        {
            IngameDialogue.Instance.ShowDialogue(closedMap);
        }
    }

    private bool CheckMapEntrance(int _nextMapNum)
    {
        // A closed day refuses entry even when isAllDay is set.
        MapData _mapData = mapList[_nextMapNum].GetComponent<MapData>();
        for (int i = 0; i < _mapData.closedDay.Length; i++)
        {
            if(GameSystem.Instance.gameData.weekDay == _mapData.closedDay[i])
            {
                return false;
            }
        }

        // openTime and closedTime are in hours and are compared with Time after multiplying by 60.
        // For example, 9 and 18 accept Time from 540 up to but not including 1080.
        if (_mapData.isAllDay) { return true; }
        else if (_mapData.openTime < _mapData.closedTime)
        {
            if(GameSystem.Instance.gameData.Time >= (_mapData.openTime * 60.0f) &&
                GameSystem.Instance.gameData.Time < (_mapData.closedTime * 60.0f))
            {
                return true;
            }
            else { return false; }
        }
        else
        {
            // This branch handles hours that run past midnight, and && binds tighter than ||. For
            // example, 22 and 2 accept 1320 to 1439 or 0 to 119. When openTime equals closedTime,
            // every Time from 0 up to 24*60 passes.
            if (GameSystem.Instance.gameData.Time >= (_mapData.openTime * 60.0f) &&
                GameSystem.Instance.gameData.Time < (24 * 60.0f) ||
                GameSystem.Instance.gameData.Time >= 0 &&
                GameSystem.Instance.gameData.Time < (_mapData.closedTime * 60.0f))
            {
                return true;
            }
            else { return false; }
        }

    }

    public void InitMap(int nextMapNum)
    {
        // The old map is deactivated before the new one is activated, so when both indexes are
        // equal the map ends up active.
        mapList[currentMapNum].SetActive(false);
        mapList[nextMapNum].SetActive(true);
        currentMapNum = nextMapNum;
        VCamConfiner.m_BoundingShape2D = mapList[nextMapNum].GetComponent<PolygonCollider2D>();
        VCam.m_Lens.OrthographicSize = mapList[nextMapNum].GetComponent<MapData>().cameraSize;
        // The confiner caches its bounds, so after the shape changes the cache has to be rebuilt.
        VCamConfiner.InvalidatePathCache();

        IngameDialogue.Instance.PlayerCollInit();
    }

    public IEnumerator FadeAndChangeMap(int nextMapNum)
    {
        isMapChange = true;
        yield return StartCoroutine(UImanager.Instance.FadeOut(0.5f));

        // The player takes the x position of the object collided with, keeps its y, and gets z -1.
        if (IngameDialogue.Instance.collObj != null)
        {
            PlayerManager.Instance.Player.transform.position = new Vector3(IngameDialogue.Instance.collObj.transform.position.x,
                PlayerManager.Instance.Player.transform.position.y, -1);
        }
        // Entering map 10 calls AllFall; leaving it reruns the season, weather and temperature
        // updates.
        if(nextMapNum == 10) { GameSystem.Instance.AllFall(); }
        if(currentMapNum == 10 && nextMapNum != 10)
        {
            GameSystem.Instance.gameData.SeasonCheck();
            GameSystem.Instance.WeatherChange();
            GameSystem.Instance.TemperChange();
        }
        // The old map number is saved before currentMapNum is overwritten, because the Q006 check
        // below compares old and new.
        int _oldMapNum = currentMapNum;
        mapList[currentMapNum].SetActive(false);
        mapList[nextMapNum].SetActive(true);
        currentMapNum = nextMapNum;
        VCamConfiner.m_BoundingShape2D = mapList[nextMapNum].GetComponent<PolygonCollider2D>();
        VCam.m_Lens.OrthographicSize = mapList[nextMapNum].GetComponent<MapData>().cameraSize;
        VCamConfiner.InvalidatePathCache();
        WeatherManager.Instance.WeatherLayer(mapList[currentMapNum].GetComponent<MapData>().isHaveContent);

        IngameDialogue.Instance.PlayerCollInit();

        // The night image is cleared before the fade-in starts, so it is already gone when the map
        // becomes visible.
        if(mapList[currentMapNum].GetComponent<MapData>().isHaveContent) { UImanager.Instance.SetActiveNightImage(false); }

        yield return StartCoroutine(UImanager.Instance.FadeIn(2));
        // The entrance dialogue and title wait until the fade-in has finished.
        if (mapList[currentMapNum].GetComponent<MapData>().isHaveContent)
        {
            // An NpcIDdata component on the map takes priority over the map's entranceDialog.
            if(mapList[currentMapNum].GetComponent<NpcIDdata>())
            {
                NpcIDdata _npcIdData = mapList[currentMapNum].GetComponent<NpcIDdata>();
                NPcManager.Instance.DialogueStart(_npcIdData.id, _npcIdData.isRandom);
            }
            else { IngameDialogue.Instance.ShowDialogue(mapList[currentMapNum].GetComponent<MapData>().entranceDialog); }

            UImanager.Instance.SetActiveMapTitle(true, mapList[currentMapNum].GetComponent<MapData>().mapName);
        }
        isMapChange = false;

        //맵 이동 후 타임라인 실행 체크

        if (_oldMapNum == 1 && currentMapNum == 0)
        {
            TimelineManager.Instance.CheckQ006();
        }
    }

    public void NotFadeMapChange(int nextMapNum)
    {
        // This runs the same steps as FadeAndChangeMap without either fade. The flag is true only
        // within this call.
        isMapChange = true;

        if (IngameDialogue.Instance.collObj != null)
        {
            PlayerManager.Instance.Player.transform.position = new Vector3(IngameDialogue.Instance.collObj.transform.position.x,
                PlayerManager.Instance.Player.transform.position.y, -1);
        }
        if (nextMapNum == 10) { GameSystem.Instance.AllFall(); }
        if (currentMapNum == 10 && nextMapNum != 10)
        {
            GameSystem.Instance.gameData.SeasonCheck();
            GameSystem.Instance.WeatherChange();
            GameSystem.Instance.TemperChange();
        }
        int _oldMapNum = currentMapNum;
        mapList[currentMapNum].SetActive(false);
        mapList[nextMapNum].SetActive(true);
        currentMapNum = nextMapNum;
        VCamConfiner.m_BoundingShape2D = mapList[nextMapNum].GetComponent<PolygonCollider2D>();
        VCam.m_Lens.OrthographicSize = mapList[nextMapNum].GetComponent<MapData>().cameraSize;
        VCamConfiner.InvalidatePathCache();
        WeatherManager.Instance.WeatherLayer(mapList[currentMapNum].GetComponent<MapData>().isHaveContent);

        IngameDialogue.Instance.PlayerCollInit();

        if (mapList[currentMapNum].GetComponent<MapData>().isHaveContent) { UImanager.Instance.SetActiveNightImage(false); }

        if (mapList[currentMapNum].GetComponent<MapData>().isHaveContent)
        {
            if (mapList[currentMapNum].GetComponent<NpcIDdata>())
            {
                NpcIDdata _npcIdData = mapList[currentMapNum].GetComponent<NpcIDdata>();
                NPcManager.Instance.DialogueStart(_npcIdData.id, _npcIdData.isRandom);
            }
            else { IngameDialogue.Instance.ShowDialogue(mapList[currentMapNum].GetComponent<MapData>().entranceDialog); }

            UImanager.Instance.SetActiveMapTitle(true, mapList[currentMapNum].GetComponent<MapData>().mapName);
        }
        isMapChange = false;

        //맵 이동 후 타임라인 실행 체크

        if (_oldMapNum == 1 && currentMapNum == 0)
        {
            TimelineManager.Instance.CheckQ006();
        }
    }

    public void ExitContentMap()
    {
        UImanager.Instance.SetActiveNightImage(true);
        // Plays the current map's exit dialogue and shows the night overlay, without changing the
        // map.
        IngameDialogue.Instance.ShowDialogue(mapList[currentMapNum].GetComponent<MapData>().exitDialog);
        UImanager.Instance.SetActiveMapTitle(false, "");
    }

    public void CheckActivatedObjects()
    {
        for (int i = 0; i < ActiveChangedObjects.Count; i++)
        {
            ActiveChangedObjects[i].CheckActivate();
        }
    }
}
