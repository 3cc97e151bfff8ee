/*
 * Player action triggered when a timeline enables this object. OnEnable reads eAnim and either
 * flips the player, switches the animator to a sofa layer, or starts a coroutine that moves the
 * player toward moveToX. OnDisable stops that coroutine and returns the player to idle. Move
 * interpolates over a fixed time while the timeline keeps playing. MoveRange pauses the current
 * timeline director, walks at the player's SPD, and restarts the timeline itself on arrival.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerTimlineAnimation : MonoBehaviour
{
    public eANIM eAnim; //플레이어 타임라인 애니메이션 종류

    private string saveLayer;

    public float moveTime; // 움직이는 시간
    public float moveToX; // 목표위치 x값
    Vector3 targetPos;
    Vector3 StartPos;

    public Coroutine moveCorutine;
    public bool isLeft;

    void OnEnable()
    {
        // Flip returns before StartCustomAnimation, and OnDisable also returns early for it, so a
        // flip never enters custom animation mode.
        if (eAnim == eANIM.Flip)
        {
            PlayerManager.Instance.FlipPlayer(isLeft);
            return;
        }
        PlayerMovement.Instance.StartCustomAnimation();
        switch (eAnim)
        {
            case eANIM.sofaSleep:
                PlayerMovement.Instance.setLayer("TimelineSofaSleep");
                PlayerMovement.Instance.RestartAnimator();
                break;
            case eANIM.Move:
                // The target's z is fixed at -1, the same depth the walking code uses.
                targetPos = new Vector3(moveToX, PlayerManager.Instance.Player.transform.position.y, -1);
                StartPos = PlayerManager.Instance.Player.transform.position;
                moveCorutine = StartCoroutine(PlayerMove());
                break;
            case eANIM.sofaWakeUp:
                PlayerMovement.Instance.setLayer("TimelineSofaWakeUp");
                PlayerMovement.Instance.RestartAnimator();
                break;
            case eANIM.MoveRange:
                targetPos = new Vector3(moveToX, PlayerManager.Instance.Player.transform.position.y, -1);
                StartPos = PlayerManager.Instance.Player.transform.position;
                moveCorutine = StartCoroutine(PlayerMoveRange());
                // The timeline stays paused until PlayerMoveRange calls RestartTimelineScript, or
                // until disabling this object stops the coroutine.
                TimelineManager.Instance.directors[TimelineManager.Instance.currentIndex].Pause();
                break;
            case eANIM.Flip:
                PlayerManager.Instance.FlipPlayer(isLeft);
                break;
        }
      
    }

    private void OnDisable()
    {
        if (eAnim == eANIM.Flip)
        {
            return;
        }
        // Skips cleanup when no PlayerMovement instance exists.
        if (PlayerMovement.Instance == null)
        {
            return;
        }
        if (moveCorutine != null)
        {
            StopCoroutine(moveCorutine);
        }
        PlayerMovement.Instance.pWay = playerDirection.idle;
        PlayerMovement.Instance.StopCustomAnimation();
    }


    // 걷기
    public IEnumerator PlayerMove()
    {
        float t = 0;
        playerDirection dir = playerDirection.right;
        // Direction is chosen once from the starting offset; a zero offset counts as right.
        if ((targetPos.x - PlayerManager.Instance.Player.transform.position.x) >= 0 )
        {
            dir = playerDirection.right;
        }
        else
        {
            dir = playerDirection.left;
        }


        while (t < moveTime)
        {
            t += Time.deltaTime;
            PlayerMovement.Instance.pWay = dir;

            PlayerMovement.Instance.playerAnimation();
            // Vector3.Lerp clamps its factor to 1, so the last frame, where t passes moveTime,
            // lands exactly on the target. With moveTime 2, the player is halfway at t = 1.
            PlayerManager.Instance.Player.transform.position = Vector3.Lerp(StartPos, targetPos, t / (moveTime));
            yield return new WaitForEndOfFrame();
        }
    }

    // 러닝
    public IEnumerator PlayerMoveRange()
    {
        float sign = 0;
        playerDirection dir = playerDirection.right;
        if ((targetPos.x - PlayerManager.Instance.Player.transform.position.x) >= 0)
        {
            dir = playerDirection.right;
            sign = 1;
        }
        else
        {
            dir = playerDirection.left;
            sign = -1;
        }

        Vector3 move = new Vector3(sign,0,-1);

        // Stops within 0.5 units of the target, or past it when one frame at high SPD steps over
        // that band.
        while ((targetPos.x - PlayerManager.Instance.Player.transform.position.x) * sign > 0.5f)
        {

            PlayerMovement.Instance.pWay = dir;
            PlayerMovement.Instance.playerAnimation();
            // The step is SPD units per second; at SPD 3 and 60 fps that is 0.05 units a frame.
            // The z of move is overwritten on the next line.
            Vector3 newPos =  PlayerManager.Instance.Player.transform.position + move  * DataManager.Instance.pData.SPD * Time.deltaTime;
            newPos.z = -1f;
            PlayerManager.Instance.Player.transform.position = newPos;
            yield return new WaitForEndOfFrame();
        }   
        PlayerMovement.Instance.pWay = playerDirection.idle;
        PlayerMovement.Instance.playerAnimation();
        yield return new WaitForEndOfFrame();
        // Resumes the timeline paused in OnEnable after one extra frame spent in idle.
        TimelineManager.Instance.RestartTimelineScript();
    }



}
