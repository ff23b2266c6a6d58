/*
 * Lets the arrow keys scrub a paused spline tween by hand. Start builds the tween and pauses it,
 * Update moves its position by a clamped time and sets the animator's Speed, and LateUpdate turns
 * the object around while it goes back.
 */
using UnityEngine;
using DG.Tweening;

public class PathInputDemo : MonoBehaviour
{
    public float progress;
    public float speedMultiplier = 10f;

    SWS.splineMove move;
    Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
        move = GetComponent<SWS.splineMove>();
        move.StartMove();
        move.Pause();

        progress = 0;
    }

    void Update()
    {
        // With the default multiplier of 10, speedMulti is 0.1, so progress changes by
        // Time.deltaTime each frame. One second of holding moves one second along the tween.
        float speedMulti = speedMultiplier / 100;
        float duration = move.tween.Duration(true);
        //move the vehicle forward
        if (Input.GetKey(KeyCode.RightArrow))
        {
            progress += Time.deltaTime * 10 * speedMulti;
            progress = Mathf.Clamp(progress, 0, duration);
            move.tween.fullPosition = progress;
        }
        //move the vehilcle backwards
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            progress -= Time.deltaTime * 10 * speedMulti;
            progress = Mathf.Clamp(progress, 0, duration);
            move.tween.fullPosition = progress;
        }
        //start or pause animation
        if ((Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.LeftArrow))
            && progress != 0 && progress != duration)
        {
            // Speed stays 0 at either end of the path even with a key held, since progress can go
            // no further there.
            animator.SetFloat("Speed", move.speed);
        }
        else
        {
            animator.SetFloat("Speed", 0);
        }
    }

    void LateUpdate()
    {
        //flipping on y axis when moving backwards
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            // The half turn is added on each frame the left arrow is held, after Update has set
            // the tween position.
            Vector3 dir = transform.localEulerAngles;
            dir.y += 180;
            transform.localEulerAngles = dir;
        }
    }
}
