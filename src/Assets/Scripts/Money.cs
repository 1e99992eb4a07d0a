/*
 * Banknote pickup: the Player-tagged object gains one coin and the banknote is destroyed.
 */
using UnityEngine;

public class Money : MonoBehaviour {

	void OnTriggerEnter (Collider other) {
        if (other.gameObject.tag == "Player") {
            GameCore.instance.AddMoney(1);
            Destroy(gameObject);
        }
	}
}
