/*
 * Trigger below the play area: it destroys falling objects named hex or money_hex and ends the
 * game when the Player-tagged object enters it.
 */
using UnityEngine;

public class FallingSensor : MonoBehaviour {

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.name == "hex") {
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "Player") {
            GameCore.instance.GameOver();
        }
        if (other.gameObject.name == "money_hex") {
            Destroy(other.gameObject);
        }
    }
}
