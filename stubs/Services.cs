// Stand-ins for the game's services, which can't be had here: Unity's Social API (signs the local user
// in), Game Center's banner setting, Google Play Games (GooglePlayGames), AdMob (GoogleMobileAds.Api)
// and Unity's Android bridge (AndroidJavaClass/AndroidJavaObject). Each keeps the state that the game's
// calls change and prints one line when it acts.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace UnityEngine {
    public class LocalUser {
        public bool authenticated;
        public void Authenticate(Action<bool> callback) {
            authenticated = true;
            Engine.Print("Social: local user signed in");
            callback(true);
        }
    }

    public static class Social {
        public static LocalUser localUser = new LocalUser();
        public static void ReportScore(long score, string board, Action<bool> callback) {
            Engine.Print("Social: score " + score + " posted to " + board);
            callback(true);
        }
        public static void ShowAchievementsUI() => Engine.Print("Social: achievements shown");
    }

    public class AndroidJavaObject {
        readonly string className;
        readonly object value;
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args) {
            this.className = className;
            value = args.FirstOrDefault();
        }

        // Intent's setters and putExtra keep what they are given and return the intent; startActivity prints it.
        public T Call<T>(string method, params object[] args) {
            if (method == "startActivity") Engine.Print("Android: activity started with " + args[0]);
            else if (method == "putExtra") fields[(string)args[0]] = args[1];
            else fields[method.Substring(3).ToLower()] = args[0];
            return (T)(object)this;
        }

        public void Call(string method, params object[] args) => Call<object>(method, args);

        public T CallStatic<T>(string method, params object[] args) => (T)(object)new AndroidJavaObject(className, args);

        public T GetStatic<T>(string field) => (T)(field == "currentActivity"
            ? new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity")
            : (object)("android.intent." + (field.StartsWith("ACTION_") ? "action." : "extra.") + field.Substring(field.IndexOf('_') + 1)));

        public override string ToString() =>
            value?.ToString() ?? className + " " + string.Join(", ", fields.Select(f => f.Key + "=" + f.Value));
    }

    public class AndroidJavaClass : AndroidJavaObject {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter {
    public static class GameCenterPlatform {
        public static void ShowDefaultAchievementCompletionBanner(bool value) { }
    }
}

namespace GooglePlayGames.BasicApi {
    public class PlayGamesClientConfiguration {
        public class Builder {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}

namespace GooglePlayGames {
    public class PlayGamesPlatform {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        public static bool DebugLogEnabled;
        public static void InitializeInstance(PlayGamesClientConfiguration config) { }
        public static PlayGamesPlatform Activate() => Instance;

        public void ReportProgress(string id, double progress, Action<bool> callback) {
            Engine.Print("Play Games: achievement " + id + " at " + progress + "%");
            callback(true);
        }
        public void IncrementAchievement(string id, int steps, Action<bool> callback) {
            Engine.Print("Play Games: achievement " + id + " up by " + steps);
            callback(true);
        }
        public void ShowLeaderboardUI(string id) => Engine.Print("Play Games: leaderboard " + id + " shown");
    }
}

namespace GoogleMobileAds.Api {
    public enum AdPosition { Bottom }

    public class AdSize {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest {
        public class Builder {
            public Builder AddTestDevice(string id) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView {
        readonly string id;
        bool shown;
        public BannerView(string id, AdSize size, AdPosition position) => this.id = id;
        public void LoadAd(AdRequest request) { }
        public void Show() => Set(true);
        public void Hide() => Set(false);
        public void Destroy() => Set(false);
        void Set(bool value) {
            if (shown != value) Engine.Print("AdMob: banner " + id + (value ? " shown" : " hidden"));
            shown = value;
        }
    }

    // The user closes a shown interstitial at once.
    public class InterstitialAd {
        readonly string id;
        bool loaded;
        public event EventHandler<EventArgs> OnAdClosed;
        public InterstitialAd(string id) => this.id = id;
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;
        public void Show() {
            loaded = false;
            Engine.Print("AdMob: interstitial " + id + " shown");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
