// The start of Car Snake: does the Unity player's part. Builds the scenes, runs frames (50 a second)
// and turns typed commands into taps, key presses and returns to the app.
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host {

    public const string Help = "commands: look, tap NAME [N], press NAME, release NAME, key escape, wait N, return, quit";

    public static void Main() {
        Start(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CarSnake"), Environment.TickCount);
        Console.WriteLine("Car Snake. " + Help);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) {
            string answer = Run(line);
            if (answer.Length > 0) Console.WriteLine(answer);
        }
        Engine.SendAll("OnApplicationQuit");
    }

    // Launches the app: the init scene, which loads "game", and the game's first frame.
    public static void Start(string dataPath, int seed) {
        Engine.Reset(dataPath);
        UnityEngine.Random.InitState(seed);
        Scenes.Register();
        Engine.Start("init");
        Frames(2);
    }

    // Runs one command; what it does happens in a frame, as a tap does in Unity's.
    public static string Run(string line) {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string name = w.Length > 1 ? w[1] : "", answer = "";
        Action input;
        switch (w.FirstOrDefault()) {
            case "look":
                return Look();
            case "tap":
                input = () => {
                    Button button = UnityEngine.Object.FindObjectsOfType<Button>().Where(b => b.gameObject.name == name)
                        .Skip(w.Length > 2 ? int.Parse(w[2]) - 1 : 0).FirstOrDefault();
                    if (button == null) answer = name + " is not on screen";
                    else if (!button.enabled) answer = name + " cannot be tapped";
                    else button.onClick.Invoke();
                };
                break;
            case "press":
            case "release":
                input = () => {
                    EventTrigger trigger = UnityEngine.Object.FindObjectsOfType<EventTrigger>().FirstOrDefault(t => t.gameObject.name == name);
                    if (trigger == null) answer = name + " is not on screen";
                    else (w[0] == "press" ? trigger.pointerDown : trigger.pointerUp).Invoke();
                };
                break;
            case "key" when name == "escape":
                input = () => Input.Press(KeyCode.Escape);
                break;
            case "wait" when int.TryParse(name, out int n):
                Frames(n - 1);
                input = null;
                break;
            case "return":
                input = () => Engine.SendAll("OnApplicationPause", false);
                break;
            case "quit":
                Engine.quit = true;
                return "";
            default:
                return Help;
        }
        if (!Engine.quit) Engine.Frame(input);
        return answer;
    }

    static void Frames(int n) {
        for (int i = 0; i < n && !Engine.quit; i++) Engine.Frame();
    }

    // What is on screen: texts, images and buttons, then the cars and what lies on the road.
    public static string Look() {
        StringBuilder s = new StringBuilder();
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>()) {
            Text text = t.GetComponent<Text>();
            Image image = t.GetComponent<Image>();
            Button button = t.GetComponent<Button>();
            string where = t.GetComponent<PlayerController>() ? " heading " + Math.Round(t.rotation.eulerAngles.y)
                : t.GetComponent<FollowerController>() is FollowerController f ? (f.follow ? " following" : " waiting")
                : t.GetComponent<Money>() || t.GetComponent<Scissors>() || t.GetComponent<Hex>() || t.GetComponent<HexMoney>() ? "" : null;
            if (where != null) s.AppendLine(t.gameObject.name + " at " + t.position + where);
            if (!text && !image && !button && !t.GetComponent<EventTrigger>()) continue;
            s.Append(t.gameObject.name);
            if (button) s.Append(button.enabled ? " (button)" : " (button, disabled)");
            if (t.GetComponent<EventTrigger>()) s.Append(" (press/release)");
            if (image) s.Append(" [" + (image.sprite ? image.sprite.name : "blank") + "]");
            if (text) s.Append(": " + text.text);
            s.AppendLine();
        }
        return s.ToString().TrimEnd();
    }
}
