/*
 * Steers by horizontal swipes of the mouse or the primary touch. Each FixedUpdate compares the
 * pointer with its position at the previous step. If it moved more than 1% of the screen width, it
 * sets Player.Direction to Right or Left. Releasing, or having no touches, resets the direction to
 * Middle, and the button checks are skipped while two or more touches are down.
 */
using UnityEngine;

public class SlideControl : MonoBehaviour
{
    private Vector3 previousPosition;

    private void OnEnable()
    {
        Player.Direction = Direction.Middle;
    }

    private void FixedUpdate()
    {
        if(Input.GetMouseButtonDown(0) && Input.touchCount < 2)
        {
            previousPosition = Input.mousePosition;
        }

        if(Input.GetMouseButton(0) && Input.touchCount < 2)
        {
            Vector3 currentPosition = Input.mousePosition;
            Vector3 delta = currentPosition - previousPosition;
            // On a 1080-wide screen the pointer must move more than 10.8 pixels since the previous
            // step.
            if(Mathf.Abs(delta.x) > Screen.width * 0.01f)
            {
                if(delta.x > 0)
                {
                    Player.Direction = Direction.Right;
                }
                else
                {
                    Player.Direction = Direction.Left;
                }
            }
            // The position is stored every step, so the threshold applies to movement per step,
            // not to the total drag.
            previousPosition = currentPosition;
        }

        if(Input.GetMouseButtonUp(0) && Input.touchCount < 2)
        {
            Player.Direction = Direction.Middle;
        }

        if (Input.touchCount < 1)
        {
            Player.Direction = Direction.Middle;
        }
    }
}
