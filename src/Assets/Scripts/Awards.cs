/*
 * Sends the player out of the app to rate, share or open a link, then grants to_be_awarded money
 * when the app resumes. was_away links the two steps: each exit action sets it and the resume
 * handler clears it, so one trip away pays once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Awards : MonoBehaviour {

    public GameObject pnl_confirm;

    private bool was_away;
    public int to_be_awarded;
    public Text t_award;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable() {
    }

    void OnDisable() {
    }

    public void RateForMoney() {
        Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
        was_away = true;
    }

    public void ShareForMoney() {
        was_away = true;
        FindObjectOfType<Share>().ShareScreenshot();
    }

    public void OpenURL(string url) {
        was_away = true;
        Application.OpenURL(url);
    }

    /// <summary>
    /// Runs on resume, when paused is false. Saving right after AddMoney writes the new total to
    /// PlayerPrefs while the confirm panel is still open.
    /// </summary>
    void OnApplicationPause(bool paused) {
        if (!paused) {
            if (was_away) {
                was_away = false;
                t_award.text = "+ " + to_be_awarded.ToString();
                pnl_confirm.SetActive(true);
                GameCore.instance.AddMoney(to_be_awarded);
                GameCore.instance.SaveMoney();
            }
        }
    }
}
