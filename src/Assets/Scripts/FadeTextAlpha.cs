/*
 * Fades a Text to transparent over fade_time seconds, then deactivates it. Time counts only while
 * the running panel is shown and the how-to-play panel is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeTextAlpha : MonoBehaviour {

    private Color clr_start;
    private Color clr_end;

    public float fade_time;

    private float perc;
    private float timer;

	// Use this for initialization
	void Start () {
        timer = 0f;
        clr_start = GetComponent<Text>().color;
        clr_end = new Color(clr_start.r, clr_start.g, clr_start.b, 0f);
	}
	
	// Update is called once per frame
	void Update () {
        if (GameCore.instance.pnl_running.activeSelf && !GameCore.instance.pnl_how_to_play.activeSelf) {
            timer += Time.deltaTime;
            perc = timer / fade_time;
            GetComponent<Text>().color = Color.Lerp(clr_start, clr_end, perc);
            // Lerp clamps perc at 1, so the text stays fully clear until the frame where perc
            // passes 1 and the object switches off.
            if (perc > 1f) {
                gameObject.SetActive(false);
            }
        }
	}
}
