/*
 * A position and rotation pair, defaulting to the origin with no rotation.
 */
using UnityEngine;

public class FollowPoint {
    public Vector3 pos = Vector3.zero;
    public Quaternion rot = Quaternion.Euler(0f, 0f, 0f);
}
