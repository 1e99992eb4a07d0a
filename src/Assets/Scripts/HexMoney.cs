/*
 * Pickup on a hex: when the object named Player enters, it gains one coin and the parent object is
 * destroyed.
 */
using UnityEngine;

public class HexMoney : MonoBehaviour {

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.name == "Player") {
            GameCore.instance.AddMoney(1);
            Destroy(transform.parent.gameObject); 
        }
    }
}
