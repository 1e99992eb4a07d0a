using UnityEngine;

public class HideObject : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Shown only while launches is 2 or less.
        if (GlobalVars.launches > 2) {
            gameObject.SetActive(false);
        }
	}
}
