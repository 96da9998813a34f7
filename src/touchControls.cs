/*
 * Moves the player horizontally toward the first touch, at a fixed height and within x bounds.
 */
using UnityEngine;

public class touchControls : MonoBehaviour
{
    public float xMin, xMax, smoothFactor = 0.5f, startY = -5;

    public int side = 1;

    private void Update()
    {
        // Input is ignored unless timeScale is exactly 1, so a pause that changes it stops
        // movement.
        if (Input.touchCount > 0 && Time.timeScale == 1)
        {
            // A side of -1 mirrors the touch around x = 0.
            Vector2 mp = new Vector2((Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position).x) * side, startY);

            // Each frame covers a fraction of the remaining distance: with smoothFactor 0.5, a
            // move from 0 toward 4 goes to 2, then 3, then 3.5.
            transform.position = Vector3.Lerp(transform.position, CheckBorders(mp), smoothFactor);
        }
    }

    /// <summary>
    /// Clamps x to [xMin, xMax] and keeps y.
    /// </summary>
    private Vector2 CheckBorders(Vector2 vec)
    {
        if(vec.x < xMin)
        {
            return new Vector2(xMin, vec.y);
        }

        if(vec.x > xMax)
        {
            return new Vector2(xMax, vec.y);
        }

        return new Vector2(vec.x, vec.y);
    }
}
