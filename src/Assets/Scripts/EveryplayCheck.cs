/*
 * Hides this object on enable when Everyplay is not supported on the device.
 */
using UnityEngine;

public class EveryplayCheck : MonoBehaviour {

    void OnEnable() {
        if (!Everyplay.IsSupported()) {
            gameObject.SetActive(false);
        }
    }

}
