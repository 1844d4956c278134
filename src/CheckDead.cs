/*
 * Ends a round when this collider is touched in a losing way, and records in GlobalValues which
 * Sumo lost. A Sumo loses when both its hands rest on this object at once while its isUp flag is
 * set, or when one of its parts tagged as dead hits this object. OnCollisionExit clears the
 * per-hand flags, so only simultaneous contact of both hands counts.
 */
using UnityEngine;
using UnityEngine.UI;


public class CheckDead : MonoBehaviour
{
    
  
    void OnCollisionEnter(Collision col)
    {
        Debug.Log("collision is calling");

        // Once ISGameOver is set, later hits are ignored, so PlayerDownName keeps the first loser
        // found.
        if (!GlobalValues.ISGameOver)
        {
            // Example: the right hand lands and check1 becomes true, but check2 is still false, so
            // nothing happens; if the left hand then lands before the right one leaves, both flags
            // are true and the round ends.
            if (col.gameObject.name.Equals("RightHand"))
            {
                Sumo sum = col.gameObject.GetComponentInParent<Sumo>();
                sum.check1 = true;
                if (sum.check2 && sum.check1)
                {
                    if (sum.isUp == true)
                    {
                        GlobalValues.PlayerDownName = sum.type;
                        Debug.Log(" " + col.gameObject.name);
                        GlobalValues.ISGameOver = true;
                    }
                }
            }

            if (col.gameObject.name.Equals("LeftHand"))
            {
                Sumo sum = col.gameObject.GetComponentInParent<Sumo>();
                sum.check2 = true;
                if (sum.check2 && sum.check1)
                {
                    if (sum.isUp == true)
                    {
                        GlobalValues.PlayerDownName = sum.type;
                        Debug.Log(" " + col.gameObject.name);

                        GlobalValues.ISGameOver = true;

                    }
                }
            }

            // On an object tagged Ground only a tag equal to PlayerDead counts, while on
            // MustGameOver any tag containing Dead counts.
            if (this.gameObject.tag.Equals("Ground"))
            {
                if (col.gameObject.tag.Equals("PlayerDead"))
                {
                    GlobalValues.PlayerDownName = col.gameObject.GetComponentInParent<Sumo>().type;
                    Debug.Log(" " + col.gameObject.name);

                    GlobalValues.ISGameOver = true;

                }
            }
            else if (this.gameObject.tag.Equals("MustGameOver"))
            {
                if (col.gameObject.tag.Contains("Dead"))
                {
                    GlobalValues.PlayerDownName = col.gameObject.GetComponentInParent<Sumo>().type;
                    Debug.Log(" " + col.gameObject.name);

                    GlobalValues.ISGameOver = true;

                }
            }
        }
    }
    void OnCollisionExit(Collision col)
    {
        if (col.gameObject.name.Equals("RightHand"))
        {
            Sumo sum = col.gameObject.GetComponentInParent<Sumo>();
            sum.check1 = false;
        }
        if (col.gameObject.name.Equals("LeftHand"))
        {
            Sumo sum = col.gameObject.GetComponentInParent<Sumo>();
            sum.check2 = false;
        }
    }





}
