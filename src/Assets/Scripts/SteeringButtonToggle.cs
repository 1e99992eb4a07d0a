using UnityEngine;
using UnityEngine.UI;

public class SteeringButtonToggle : MonoBehaviour {

    public Sprite sprite_on;
    public Sprite sprite_off;

    public void Set(bool on) {
        GetComponent<Image>().sprite = on ? sprite_on : sprite_off;
    }
}
