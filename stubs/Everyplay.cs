// Stand-in for the Everyplay SDK (replay recording and live commentary with the face-cam): keeps the
// recording, pause, face-cam session and microphone permission state, prints one line when it acts.
// It is supported, reports ready for recording, and the permission request is answered granted.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Everyplay {
    public enum FaceCamPreviewOrigin { TOP_LEFT }
    public delegate void ReadyForRecordingDelegate(bool enabled);
    public delegate void FaceCamRecordingPermissionDelegate(bool granted);

    static bool recording, paused, session, permission, audioOnly;
    static readonly Dictionary<string, object> metadata = new Dictionary<string, object>();
    static string last;

    public static event ReadyForRecordingDelegate ReadyForRecording { add => value(true); remove { } }
    public static event FaceCamRecordingPermissionDelegate FaceCamRecordingPermission;

    public static bool IsSupported() => true;
    public static bool IsRecording() => recording;
    public static bool IsPaused() => paused;

    public static void StartRecording() {
        recording = true;
        paused = false;
        metadata.Clear();
        Engine.Print("Everyplay: recording started");
    }

    public static void StopRecording() {
        recording = paused = false;
        last = string.Join(", ", metadata.Select(m => m.Key + " " + m.Value));
        Engine.Print("Everyplay: recording stopped");
    }

    public static void PauseRecording() {
        paused = true;
        Engine.Print("Everyplay: recording paused");
    }

    public static void ResumeRecording() {
        paused = false;
        Engine.Print("Everyplay: recording resumed");
    }

    public static void SetMetadata(string key, object value) => metadata[key] = value;
    public static void PlayLastRecording() => Engine.Print(last == null ? "Everyplay: no recording" : "Everyplay: playing the last recording (" + last + ")");
    public static void ShowSharingModal() => Engine.Print(last == null ? "Everyplay: no recording" : "Everyplay: sharing the last recording (" + last + ")");

    public static void FaceCamRequestRecordingPermission() {
        permission = true;
        Engine.Print("Everyplay: microphone permission granted");
        FaceCamRecordingPermission?.Invoke(true);
    }

    public static bool FaceCamIsRecordingPermissionGranted() => permission;
    public static bool FaceCamIsSessionRunning() => session;

    public static void FaceCamStartSession() {
        session = true;
        Engine.Print("Everyplay: live commentary started (" + (audioOnly ? "audio" : "face-cam") + ")");
    }

    public static void FaceCamStopSession() {
        if (session) Engine.Print("Everyplay: live commentary stopped");
        session = false;
    }

    public static void FaceCamSetAudioOnly(bool value) => audioOnly = value;
    public static void FaceCamSetPreviewVisible(bool visible) { }
    public static void FaceCamSetPreviewOrigin(FaceCamPreviewOrigin origin) { }
    public static void FaceCamSetPreviewScaleRetina(bool retina) { }
    public static void FaceCamSetPreviewBorderWidth(int width) { }
    public static void FaceCamSetPreviewSideWidth(int width) { }
}
