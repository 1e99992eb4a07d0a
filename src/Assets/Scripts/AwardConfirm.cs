/*
 * Shows the last granted award amount, but only once a PlayerPrefs key matches this object's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class AwardConfirm : MonoBehaviour {

    public Text t_award;

    void OnEnable() {
        if (PlayerPrefs.HasKey(this.gameObject.name)) {
            t_award.text = "+ " + GlobalVars.award.ToString();
        }
    }
}
