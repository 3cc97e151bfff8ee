/*
 * Shows rain, snow and cloud particle effects for the game's current weather and swaps them when
 * it changes. Update polls ChangeWeather every frame, which acts only when GameSystem's weather
 * differs from the cached value. It then starts a WheaterChange coroutine that lets the old
 * particles finish before the new set plays. currentParticle holds the systems now showing and is
 * shared by all three WheaterChange overloads. On map changes, ChangeParticleSize and WeatherLayer
 * fit the effects to the map and hide them or set their draw order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class WeatherManager : MonoBehaviour
{

    public GameObject Rain;
    public GameObject Snow;
    public GameObject Cloud;

    //파티클 관리
    public ParticleSystem cloudeParticle;
    public ParticleSystem[] rainParticle;
    public ParticleSystem[] snowParticle;

    /// <summary>
    /// Holds the systems now showing and is replaced at the end of each WheaterChange. An empty
    /// list means the next change has nothing to wait for.
    /// </summary>
    public List<ParticleSystem> currentParticle = new List<ParticleSystem>();


    public AudioClip RainSound;


    //인스턴스 생성
    static WeatherManager _instance = null;
    /// <summary>
    /// Finds and caches the scene's WeatherManager on first use; logs an error and returns null
    /// when there is none.
    /// </summary>
    public static WeatherManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(WeatherManager)) as WeatherManager;
                if (_instance == null)
                {
                    Debug.LogError("not");
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Starts at Weather.NULL, so the first ChangeWeather call sets up effects for the loaded
    /// weather unless that weather is also NULL.
    /// </summary>
    private Weather weather = Weather.NULL;

    private void Awake()
    {
        Rain = GameObject.Find("WeatherParticle/Rain2D");
        Snow = GameObject.Find("WeatherParticle/Snow2D");
        Cloud = GameObject.Find("WeatherParticle/Clouds2D");

        cloudeParticle = Cloud.transform.GetComponentInChildren<ParticleSystem>();
        rainParticle = Rain.transform.GetComponentsInChildren<ParticleSystem>();
        snowParticle = Snow.transform.GetComponentsInChildren<ParticleSystem>();
    }
    /// <summary>
    /// Rain and snow start at the map's top edge and clouds sit at its centre. A center of (0, 0)
    /// and size of (20, 10) put rain and snow at (0, 5), and every emitter shape is scaled to 20 by
    /// 10.
    /// </summary>
    public void ChangeParticleSize(Bounds bounds, bool isRoom)
    {
        Vector2 _center = bounds.center;
        Vector3 _size = bounds.size;

        Vector3 _pos = new Vector3(_center.x, _center.y+ _size.y/2);

        Rain.transform.position = _pos;
        Snow.transform.position = _pos;
        Cloud.transform.position = _center;


        var cloudShape = cloudeParticle.shape;
        cloudShape.scale = new Vector2(_size.x, _size.y);
        for (int i = 0; i < rainParticle.Length; i++)
        {
            var rainShape = rainParticle[i].shape;
            rainShape.scale = new Vector2(_size.x, _size.y);
        }

        for (int i = 0; i < snowParticle.Length; i++)
        {
            var snowShape = snowParticle[i].shape;
            snowShape.scale = new Vector2(_size.x, _size.y);
        }
        // Applies any pending weather change now; it returns at once when the weather is
        // unchanged.
        ChangeWeather();

        // A map tagged MapRoom keeps rain and snow when the player is not inside, but stops and
        // hides the clouds.
        if (isRoom) //들어가면 날씨 비활성화
        {
            Snow.SetActive(false);
            Rain.SetActive(false);
            Cloud.SetActive(false);
        }
        else if(MapManager.Instance.mapList[MapManager.Instance.currentMapNum].CompareTag("MapRoom"))//나올때 타입설정
            { cloudeParticle.Stop(); Cloud.SetActive(false); }
    }

    /// <summary>
    /// Gives every weather renderer the same sorting order, so all effects draw at one depth.
    /// </summary>
    void LayerChange(int order)
    {
        ParticleSystemRenderer cloud = cloudeParticle.GetComponent<ParticleSystemRenderer>();
        cloud.sortingOrder = order;

        for (int i = 0; i < rainParticle.Length; i++)
        {
            ParticleSystemRenderer rain = rainParticle[i].GetComponent<ParticleSystemRenderer>();
            rain.sortingOrder = order;
        }

        for (int i = 0; i < snowParticle.Length; i++)
        {
            ParticleSystemRenderer snow = snowParticle[i].GetComponent<ParticleSystemRenderer>();
            snow.sortingOrder = order;
        }
    }
    //씬 변경시 레이어 순서 맞추기
    public void WeatherLayer(bool isRoom)
    {
        // The map tag and isRoom are checked separately. With both true, the order is still set to
        // 1 before everything is hidden.
        bool roomType = MapManager.Instance.mapList[MapManager.Instance.currentMapNum].CompareTag("MapRoom");
        if (roomType) //방썬이면 클라우드 끄기
        {
            Cloud.SetActive(false);
            LayerChange(1);
        }

        if (isRoom) //방에 들어가있으면 전체 비활성화
        {
            Snow.SetActive(false);
            Rain.SetActive(false);
            Cloud.SetActive(false);
        }

        if (!roomType && !isRoom)
        {
            Snow.SetActive(true);
            Rain.SetActive(true);
            Cloud.SetActive(true);
            LayerChange(22); //맨 앞으로

            // Clouds, rain and snow are restarted here; blizzard reuses the snow particles.
            if (GameSystem.Instance.gameData.weather == Weather.Cloudy)
                cloudeParticle.Play();
            else if (GameSystem.Instance.gameData.weather == Weather.Rainy)
            {
                for (int i = 0; i < rainParticle.Length; i++)
                    rainParticle[i].Play();
            }
            else if (GameSystem.Instance.gameData.weather == Weather.Snowy || GameSystem.Instance.gameData.weather == Weather.Blizzard)
            {
                for (int i = 0; i < snowParticle.Length; i++)
                    snowParticle[i].Play();
            }
        }

    }


    /// <summary>
    /// Snow and rain activate their root, set the music and stop the clouds directly. Snowy and
    /// Blizzard share the snow systems. Clear weather only stops BGM1 and lets the old systems run
    /// out.
    /// </summary>
    public void ChangeWeather()
    {
        if (weather == GameSystem.Instance.gameData.weather) //날씨가 바뀔경우만 실행
            return;

        weather = GameSystem.Instance.gameData.weather;

        if ((weather == Weather.Blizzard || weather == Weather.Snowy))
        {
            if (!Snow.activeSelf)
                Snow.SetActive(true);

            BGMmanager.Instance.StopBGM1();

            cloudeParticle.Stop();
            StartCoroutine(WheaterChange(snowParticle));
        }
        else if (weather == Weather.Rainy)
        {
            if (!Rain.activeSelf)
                Rain.SetActive(true);

            BGMmanager.Instance.ChangeBGM(RainSound);
            cloudeParticle.Stop();
            StartCoroutine(WheaterChange(rainParticle));
        }
        else if (weather == Weather.Cloudy)
        {
            if (!Cloud.activeSelf)
                Cloud.SetActive(true);

            BGMmanager.Instance.StopBGM1();

            var main = cloudeParticle.main;
            // Looping is turned on here because WheaterChange stops restoring loop at the first
            // cloud system. Otherwise the cloud would keep the loop = false it got when last
            // replaced.
            main.loop = true;
            // On a map tagged MapRoom no transition starts. Cloudy is still cached as the weather,
            // and currentParticle keeps the previous systems.
            if(!MapManager.Instance.mapList[MapManager.Instance.currentMapNum].CompareTag("MapRoom"))
            StartCoroutine(WheaterChange(cloudeParticle));
        }
        else
        {
            BGMmanager.Instance.StopBGM1();
            StartCoroutine(WheaterChange());
        }
    }

    void Update()
    {
        ChangeWeather();
    }

    /// <summary>
    /// Clears looping on the outgoing systems and checks each frame until none is playing, so rain
    /// or snow finishes its last cycle. Each scan stops at the first system still playing, so later
    /// ones get loop = false only once earlier ones finish, and a cloud system ends the wait at
    /// once. Looping is then restored up to the first cloud system, the list is replaced, and each
    /// new system plays and is recorded.
    /// </summary>
    IEnumerator WheaterChange(ParticleSystem[] next)
    {
        var Playing = true;

        if (currentParticle.Count > 0)
        {
            while (Playing)
            {
                for (int i = 0; i < currentParticle.Count; i++)
                {
                    var main = currentParticle[i].main;
                    main.loop = false;
                    if (currentParticle[i].transform.parent.name.Equals("Clouds2D"))
                    {
                        Playing = false;
                        break;
                    }
                    if (currentParticle[i].isPlaying)
                    {
                        Playing = true;
                        break;
                    }
                    else Playing = false;
                }
                yield return null;
            }
        }
        else
        {
            Playing = false;
        }

        yield return new WaitUntil(() => !Playing);

        if (currentParticle.Count > 0)
        {
            for (int i = 0; i < currentParticle.Count; i++)
            {
                if (currentParticle[i].transform.parent.name.Equals("Clouds2D"))
                    break;
                var main = currentParticle[i].main;
                main.loop = true;
            }

        }

        currentParticle = new List<ParticleSystem>();

        for (int i = 0; i < next.Length; i++)
        {
            next[i].Play();
            currentParticle.Add(next[i]);
        }

    }



    /// <summary>
    /// Runs the same transition for a single incoming system, which ChangeWeather uses for the
    /// clouds.
    /// </summary>
    IEnumerator WheaterChange(ParticleSystem next)
    {
        var Playing = true;

        if (currentParticle.Count > 0)
        {
            while (Playing)
            {
                for (int i = 0; i < currentParticle.Count; i++)
                {
                    var main = currentParticle[i].main;
                    main.loop = false;
                    if (currentParticle[i].transform.parent.name.Equals("Clouds2D"))
                    {
                        Playing = false;
                        break;
                    }
                    if (currentParticle[i].isPlaying)
                    {
                        Playing = true;
                        break;
                    }
                    else Playing = false;
                }
                yield return null;
            }
        }
        else
        {
            Playing = false;
        }

        yield return new WaitUntil(() => !Playing);

        if (currentParticle.Count > 0)
        {
            for (int i = 0; i < currentParticle.Count; i++)
            {
                if (currentParticle[i].transform.parent.name.Equals("Clouds2D"))
                    break;
                var main = currentParticle[i].main;
                main.loop = true;
            }

        }

        currentParticle = new List<ParticleSystem>();


        next.Play();
        currentParticle.Add(next);




    }
    /// <summary>
    /// Does the same wait with nothing to start, leaving currentParticle empty for clear weather.
    /// </summary>
    IEnumerator WheaterChange()
    {

        var Playing = true;

        if (currentParticle.Count > 0)
        {
            while (Playing)
            {
                for (int i = 0; i < currentParticle.Count; i++)
                {
                    var main = currentParticle[i].main;
                    main.loop = false;
                    if (currentParticle[i].transform.parent.name.Equals("Clouds2D"))
                    {
                        Playing = false;
                        break;
                    }
                    if (currentParticle[i].isPlaying)
                    {
                        Playing = true;
                        break;
                    }
                    else Playing = false;
                }
                yield return null;
            }
        }
        else
        {
            Playing = false;
        }

        yield return new WaitUntil(() => !Playing);

        if (currentParticle.Count > 0)
        {
            for (int i = 0; i < currentParticle.Count; i++)
            {
                if (currentParticle[i].transform.parent.name.Equals("Clouds2D"))
                    break;
                var main = currentParticle[i].main;
                main.loop = true;
            }

        }


        currentParticle = new List<ParticleSystem>();
    }
}
