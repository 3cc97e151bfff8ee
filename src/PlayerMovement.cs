using UnityEngine;

/// <summary>
/// Walks the Player object by pWay and answers whether the player is free to act. The left and
/// right buttons (ButtonExtension) set pWay through SetWay on press and set it back to idle on release.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    private static PlayerMovement _instance = null;
    public static PlayerMovement Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(PlayerMovement)) as PlayerMovement;
                if (_instance == null)
                {
                    Debug.LogError("not");
                }
            }
            return _instance;
        }
    }

    public playerDirection pWay; //플레이어 이동 방향

    private Animator anim;
    private string currentLayer = "Base Layer";
    private bool isCustomAnimation; //타임라인 클립이 플레이어를 움직이는 중

    void Awake()
    {
        anim = GetComponent<Animator>();
        pWay = playerDirection.idle;
        isCustomAnimation = false;
    }

    void Update()
    {
        // A timeline clip that holds the player moves and animates it by itself.
        if (isCustomAnimation)
            return;

        // The held direction is kept while the player is busy, so walking goes on after it.
        if (!CanInteraction())
        {
            anim.SetBool("Walking", false);
            return;
        }

        playerAnimation();
        switch (pWay)
        {
            case playerDirection.left:
                Move(-1);
                break;
            case playerDirection.right:
                Move(1);
                break;
        }
    }

    /// <summary>
    /// The movement buttons' call, with the int an inspector event passes: a playerDirection value
    /// (0 idle, 1 left, 2 right).
    /// </summary>
    public void SetWay(int way)
    {
        pWay = (playerDirection)way;
    }

    /// <summary>
    /// SPD units a second along x, kept inside the current map's bounds.
    /// </summary>
    void Move(float dir)
    {
        Bounds mapSize = MapManager.Instance.CurrentMapSize();
        float x = transform.position.x + dir * DataManager.Instance.pData.SPD * Time.deltaTime;
        x = Mathf.Clamp(x, mapSize.min.x, mapSize.max.x);
        transform.position = new Vector3(x, transform.position.y, transform.position.z);
        BGMmanager.Instance.PlayMoveSound(eSound.walk);
    }

    /// <summary>
    /// Faces the player its way and sets the walk animation by pWay; idle keeps the last facing.
    /// </summary>
    public void playerAnimation()
    {
        switch (pWay)
        {
            case playerDirection.left:
                PlayerManager.Instance.FlipPlayer(true);
                anim.SetBool("Walking", true);
                break;
            case playerDirection.right:
                PlayerManager.Instance.FlipPlayer(false);
                anim.SetBool("Walking", true);
                break;
            default:
                anim.SetBool("Walking", false);
                break;
        }
    }

    /// <summary>
    /// True only while nothing holds the player: no dialogue, map change, timeline, job, encounter,
    /// jail, sleep, death, custom animation or open menu. isDying is left out on purpose: the need
    /// endings set it just before ShowEndingDialogue asks this, and the player may still act
    /// while dying.
    /// </summary>
    public bool CanInteraction()
    {
        if (PlayerManager.Instance.isDia || MapManager.Instance.isMapChange || TimelineManager.Instance.isTimeline
            || GameSystem.Instance.isAlba || GameSystem.Instance.isSuddenEvent || GameSystem.Instance.isimprisonment
            || GameSystem.Instance.isSleep || GameSystem.Instance.isDead || isCustomAnimation
            || UImanager.Instance.currentMenu != MenuState.none)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// True once nothing holds a death back from its ending: the talk, map change, timeline, job,
    /// encounter, jail, sleep or custom animation is over. The ending's fall-down layer marks an
    /// ending already under way, so it is started once.
    /// </summary>
    public bool isDeadEnding()
    {
        if (currentLayer.Equals("AnimFallDown"))
            return false;

        if (PlayerManager.Instance.isDia || MapManager.Instance.isMapChange || TimelineManager.Instance.isTimeline
            || GameSystem.Instance.isAlba || GameSystem.Instance.isSuddenEvent || GameSystem.Instance.isimprisonment
            || GameSystem.Instance.isSleep || isCustomAnimation)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Only the named animator layer is weighted, so its clip plays over the base movement.
    /// </summary>
    public void setLayer(string layerName)
    {
        anim.SetLayerWeight(anim.GetLayerIndex(currentLayer), 0);
        currentLayer = layerName;
        anim.SetLayerWeight(anim.GetLayerIndex(currentLayer), 1);
    }

    /// <summary>
    /// Starts the animator over from its default states; the layer weights stay as set.
    /// </summary>
    public void RestartAnimator()
    {
        anim.Rebind();
    }

    public void StartCustomAnimation()
    {
        isCustomAnimation = true;
    }

    /// <summary>
    /// Hands the player back from the clip: base layer, animation by pWay.
    /// </summary>
    public void StopCustomAnimation()
    {
        isCustomAnimation = false;
        setLayer("Base Layer");
        playerAnimation();
    }
}
