/*
 * Moves the object horizontally back and forth between limitLeftX and limitRightX at moveSpeedX
 * units per second, flipping the sprite to match its direction. Movement pauses while GameSystem
 * reports a sudden event. Direction reverses only after the position has passed a limit, so the
 * object can overshoot by one frame's travel.
 */
using UnityEngine;

public class movePatrol : MonoBehaviour
{
    public bool isRight;

    public float moveSpeedX;
    private Vector3 moveVector; 
    public float limitLeftX;
    public float limitRightX;

    private SpriteRenderer sprite;

    void Start()
    {
        sprite = transform.GetComponent<SpriteRenderer>();
        sprite.flipX = isRight;
        // isRight sets the sign, so moveSpeedX 2 moving left gives (-2, 0, 0).
        moveVector = new Vector3(moveSpeedX * (isRight ?  1:-1), 0f, 0f);
    }

    void Update()
    {
        if (GameSystem.Instance.isSuddenEvent == true) return;

        // Translate moves along local axes by default, while the limits are checked against world
        // x.
        transform.Translate((moveVector * Time.deltaTime));
        if (!isRight && transform.position.x < limitLeftX)
        {
            isRight = !isRight;
            sprite.flipX = isRight;
            moveVector = new Vector3(moveSpeedX * (isRight ? 1 : -1), 0f, 0f);
        }
        else if (isRight && transform.position.x > limitRightX)
        {
            isRight = !isRight;
            sprite.flipX = isRight;
            moveVector = new Vector3(moveSpeedX * (isRight ? 1 : -1), 0f, 0f);
        }
    }
}
