using UnityEngine;

/// <summary>
/// Tracks whether this body touches the tagged ground and fires groundEvent on each landing and
/// on the takeoff from the last ground it touched.
/// </summary>
public class GroundCheck : MonoBehaviour
{
    public bool isFlying;
    public string groundTag;
    int grounds;

    public delegate void GroundChanged();

    /// <summary>
    /// Subscribers must read isFlying to tell a landing from a takeoff.
    /// </summary>
    public event GroundChanged groundEvent;

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag.Equals(groundTag))
        {
            grounds++;
            // isFlying is set before the event fires, so handlers see the new state.
            isFlying = false;
            if (groundEvent != null)
            {
                groundEvent();
            }
        }
    }

    void OnCollisionExit(Collision col)
    {
        if (col.gameObject.tag.Equals(groundTag) && --grounds == 0)
        {
            isFlying = true;
            if (groundEvent != null)
            {
                groundEvent();
            }
        }
    }
}
