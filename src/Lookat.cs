/*
 * Each physics step rotates this object so its forward axis points at the sphere object's
 * transform.
 */
using UnityEngine;

public class Lookat : MonoBehaviour
{
    public GameObject sphere;
    public float angle;
    public Rigidbody rb;
    void FixedUpdate()
    {
        FollowTargetWithRotation(sphere.transform, 1f, 1f);


    }

    void FollowTargetWithRotation(Transform target, float distanceToStop, float speed)
    {
        transform.LookAt(target);
    }
}
