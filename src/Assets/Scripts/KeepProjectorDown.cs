/*
 * Each physics step, aims this object straight down at the point below it at height -1.
 */
using UnityEngine;

public class KeepProjectorDown : MonoBehaviour {

    private Vector3 p;

	// Use this for initialization
	void Start () {
        p = Vector3.zero;
	}
	
	void FixedUpdate () {
        p.Set(transform.position.x, -1f, transform.position.z);
        transform.LookAt(p);
	}
}
