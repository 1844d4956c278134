/*
 * Compares each collision's summed impact force with 12 for bodies tagged with Dead and 6
 * otherwise.
 */
using UnityEngine;

public class FistsHit : MonoBehaviour
{

    public void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag.Contains("Dead"))
        {
			if (other.impactForceSum.magnitude > 12f)
			{

			}
        }
		else
		{
			if(other.impactForceSum.magnitude > 6f) {
			
			}
		}
    }

}
