/*
 * Keeps the camera at a fixed offset from the target's ground-level point, with y forced to 0, and
 * aimed at that point.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {
    public Transform target;
    public Vector3 offset_pos;
    private Vector3 pos;

	// Use this for initialization
	void Start () {
        pos.Set(target.position.x, 0f, target.position.z);
        transform.position = pos + offset_pos;
        transform.LookAt(pos);
	}
	
	// Update is called once per frame
	void Update () {
        // Stops following once the target is destroyed or cleared, leaving the camera where it
        // last was.
        if (!target) {
            return;
        }
        pos.Set(target.position.x, 0f, target.position.z);
        transform.position = pos + offset_pos;
        transform.LookAt(pos);
	}

    public void SetTarget(Transform t) {
        target = t;
    }

}
