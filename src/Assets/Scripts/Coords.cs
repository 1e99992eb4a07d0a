/*
 * Plain data holder for a ground position (x, z) and a value r.
 */
using UnityEngine;

public class Coords {
    public float x;
    public float z;
    public float r;
}
