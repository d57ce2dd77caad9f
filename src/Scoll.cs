/*
 * Turns the A, W, S and D keys and single-finger swipes into Player gestures. A swipe is measured
 * from where the touch was first seen and fires one gesture per touch once it travels 10 pixels in
 * a direction. Lifting every finger re-arms it.
 */
using UnityEngine;

public class Scoll : MonoBehaviour
{
    /// <summary>
    /// Set once a gesture fires, so the rest of that touch is ignored.
    /// </summary>
    private bool touchOver;

    private Vector2 touchStart = Vector2.zero;
    private Vector2 upDirection = Vector2.up;

    /// <summary>
    /// Threshold on the dot product of the unit swipe with up: 0.6 or more is within about 53° of
    /// up, -0.6 or less is down, and anything between is sideways.
    /// </summary>
    private float angleValue = 0.6f;
    private float length = 10;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            Player.self.SetGestureId(Gesture.left);
        }
        else if (Input.GetKeyDown(KeyCode.W))
        {
            Player.self.SetGestureId(Gesture.up);
        }
        else if (Input.GetKeyDown(KeyCode.S))
        {
            Player.self.SetGestureId(Gesture.down);
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            Player.self.SetGestureId(Gesture.right);
        }

        int count = Input.touchCount;
        if (count == 0)
        {
            // Vector2.zero serves as the marker for no recorded start.
            touchStart = Vector2.zero;
            touchOver = false;
            return;
        }
        // Two or more fingers are ignored, and so is the rest of a touch after its gesture, until
        // all fingers lift.
        if (count == 1 && !touchOver)
        {
            Touch touch = Input.GetTouch(0);
            if (touchStart != Vector2.zero)
            {
                Vector2 currPos = touch.position;
                float upValue = Vector2.Dot(upDirection, (currPos - touchStart).normalized);
                if (upValue >= angleValue)
                {
                    // A swipe from (100,100) to (104,120) has a dot with up of about 0.98 and
                    // rises 20 pixels, so it sends up.
                    if (currPos.y - touchStart.y >= length)
                    {
                        Player.self.SetGestureId(Gesture.up);
                        touchOver = true;
                    }
                }
                else if (upValue <= -angleValue)
                {
                    if (touchStart.y - currPos.y >= length)
                    {
                        Player.self.SetGestureId(Gesture.down);
                        touchOver = true;
                    }
                }
                else if (upValue > -angleValue && upValue < angleValue)
                {
                    // In the sideways band, the sign of the x travel picks left or right, and each
                    // needs 10 pixels.
                    if (touchStart.x - currPos.x >= length)
                    {
                        Player.self.SetGestureId(Gesture.left);
                        touchOver = true;
                    }
                    else if (currPos.x - touchStart.x >= length)
                    {
                        Player.self.SetGestureId(Gesture.right);
                        touchOver = true;
                    }
                }
            }
            else
            {
                touchStart = touch.position;
            }
        }
    }
}
