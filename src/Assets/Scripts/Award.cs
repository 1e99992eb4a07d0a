/*
 * Shows a one-time money reward. Using it passes the amount to Awards and GlobalVars, hides the
 * reward and records it in PlayerPrefs under the object's name, so it stays hidden on later
 * enables.
 */
using UnityEngine;
using UnityEngine.UI;

public class Award : MonoBehaviour {

    public string award_name;
    public int money;
    public Text t_text;

    void OnEnable() {
        t_text.text = "+ " + money.ToString();
        if (PlayerPrefs.HasKey(this.gameObject.name)) {
            this.gameObject.SetActive(false);
        }
    }

    public void UseAward() {
        FindObjectOfType<Awards>().to_be_awarded = money;
        GlobalVars.award = money;
        this.gameObject.SetActive(false);
        PlayerPrefs.SetInt(this.gameObject.name, 1);
        PlayerPrefs.Save();
    }

}
