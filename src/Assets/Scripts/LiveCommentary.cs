/*
 * Stores the live commentary mode, one of off, audio or facecam, in GlobalVars and PlayerPrefs,
 * and drives a slide-in panel. On Start it restores the saved mode, sets the three toggles so only
 * the matching one is on, and re-runs that mode's handler. The audio and facecam handlers also
 * request Everyplay face cam recording permission.
 */
using UnityEngine;

public class LiveCommentary : MonoBehaviour {

    public SteeringButtonToggle lc_off;
    public SteeringButtonToggle lc_audio;
    public SteeringButtonToggle lc_facecam;

    private Animator animator;
    private bool is_visible = false;

	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
        // A saved value matching none of the three modes leaves every toggle unchanged and saves
        // nothing.
        GlobalVars.live_commentary = PlayerPrefs.HasKey("live_commentary") ? PlayerPrefs.GetString("live_commentary") : "off";
        if (GlobalVars.live_commentary == "off") {
            lc_off.Set(true);
            lc_audio.Set(false);
            lc_facecam.Set(false);
            LCOff();
        }
        if (GlobalVars.live_commentary == "audio") {
            lc_off.Set(false);
            lc_audio.Set(true);
            lc_facecam.Set(false);
            LCAudio();
        }
        if (GlobalVars.live_commentary == "facecam") {
            lc_off.Set(false);
            lc_audio.Set(false);
            lc_facecam.Set(true);
            LCFaceCam();
        }
	}

    public void LCOff() {
        GlobalVars.live_commentary = "off";
        PlayerPrefs.SetString("live_commentary", GlobalVars.live_commentary);
        PlayerPrefs.Save();
    }

    public void LCAudio() {
        GlobalVars.live_commentary = "audio";
        Everyplay.FaceCamRequestRecordingPermission();
        PlayerPrefs.SetString("live_commentary", GlobalVars.live_commentary);
        PlayerPrefs.Save();
    }

    public void LCFaceCam() {
        GlobalVars.live_commentary = "facecam";
        Everyplay.FaceCamRequestRecordingPermission();
        PlayerPrefs.SetString("live_commentary", GlobalVars.live_commentary);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Alternates animator triggers: the first call sends in, the next sends out. is_visible flips
    /// on every call regardless of the animator's actual state.
    /// </summary>
    public void RollIn() {
        if (!is_visible) {
            animator.SetTrigger("in");
        } else if (is_visible) {
            animator.SetTrigger("out");
        }
        is_visible = !is_visible;
    }
}
