/*
 * Moves to a given position and sweeps a sensor around it in six 60-degree steps. Wherever no hex
 * lies within 1 unit of the sensor, it spawns a new one through GameCore.
 */
using UnityEngine;

public class CheckForHex : MonoBehaviour {

    public Transform sensor;

	public void Check (Transform pos) {
        transform.position = pos.position;
        Hex[] hexes = FindObjectsOfType<Hex>();
        for (int i = 0; i < 6; i++) {
            bool found_hex = false;
            foreach(Hex hex in hexes) {
                if ((hex.gameObject.transform.position - sensor.position).magnitude < 1) {
                    found_hex = true;
                }
                // Also destroys hexes more than 10 units from the centre, and this check repeats
                // on each of the six passes.
                if ((hex.gameObject.transform.position - transform.position).magnitude > 10) {
                    Destroy(hex.gameObject);
                }
            }
            if (!found_hex) {
                GameCore.instance.NewHex(sensor);
            }
            transform.Rotate(0f, 60f, 0f);
        }
	}
}
