/// <summary>
/// App-wide static values shared across scenes, such as language, live commentary mode, the last
/// award amount and the launch count.
/// </summary>
public static class GlobalVars {
    public static string ios_app_id = string.Empty;
    public static string gameover_msg = string.Empty;
    public static string live_commentary = "off";
    public static string sounds = "music";
    public static string language = string.Empty;
    public static bool rated;
    public static int award;
    public static bool everyplay_ok;
    public static int launches;

}
