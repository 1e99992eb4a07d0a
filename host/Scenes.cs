// The scenes of Car Snake (init, game, language) as the Unity editor holds them: objects, prefabs and
// fields of the game's own classes, wired as the scene files wire them. Sprites are blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes {

    public static readonly string[] languages = { "English", "Polish", "German", "Russian", "Chinese", "Korean", "Japanese", "Spanish", "French", "Italian" };

    public static void Register() {
        Engine.AddScene("init", Init);
        Engine.AddScene("game", Game);
        Engine.AddScene("language", Language);
    }

    static void Init() {
        Obj(null, "Init", typeof(Init));
        Admob admob = Obj(null, "Admob", typeof(Admob)).GetComponent<Admob>();
        admob.ad_banner_id = "ca-app-pub-3940256099942544/6300978111";
        admob.ad_interstitial_id = "ca-app-pub-3940256099942544/1033173712";
        admob.use_banners = true;
        admob.banner_levels = new[] { "game" };
        admob.interstitial_levels = new[] { "game" };
        admob.first_after = 2;
        admob.then_every = 2;
        Obj(null, "SocialInit", typeof(SocialInit)).GetComponent<SocialInit>().social_enabled = true;
    }

    static void Language() {
        GameLanguage language = Obj(null, "GameLanguage", typeof(GameLanguage)).GetComponent<GameLanguage>();
        GameObject canvas = Obj(null, "Canvas");
        Label(canvas, "t_language", "language");
        foreach (string l in languages) Btn(canvas, "btn_" + l.ToLower(), l, language, "SetLanguage", l);
    }

    static void Game() {
        GameCore core = Obj(null, "GameCore", typeof(GameCore)).GetComponent<GameCore>();
        string[] cars = { "taxi", "police", "truck" };

        // the world
        GameObject tile = Engine.Prefab("asphalt", typeof(Tile));
        Obj(null, "Scenery", typeof(CreateScenery)).GetComponent<CreateScenery>().tile = tile;
        Obj(null, "Plane").transform.position = new Vector3(0f, -0.5f, 0f);
        for (int side = 0; side < 4; side++) {
            GameObject sensor = Obj(null, "falling_sensor", typeof(FallingSensor));
            float along = side % 2 == 0 ? 10.5f : -10.5f;
            sensor.transform.position = side < 2 ? new Vector3(along, 0f, 0f) : new Vector3(0f, 0f, along);
            Box(sensor, side < 2 ? new Vector3(2f, 2f, 24f) : new Vector3(24f, 2f, 2f), true);
        }
        foreach (string sound in new[] { "snd_music_main", "snd_fail", "snd_point", "snd_coin", "snd_cut", "snd_jump" }) {
            Obj(null, sound, typeof(AudioSource));
        }

        GameObject player = Obj(null, "Player", typeof(PlayerController), typeof(Rigidbody));
        player.tag = "Player";
        player.transform.position = new Vector3(1f, 0f, 0f);
        Box(player, new Vector3(0.5f, 0.5f, 1f), false);
        PlayerController controller = player.GetComponent<PlayerController>();
        controller.buffer_size = 3000;
        controller.forward_force = 4f;
        controller.up_force = 5f;
        controller.turn_speed = 3f;
        controller.models = cars.Select(c => Obj(player, "model_" + c, typeof(MeshRenderer))).ToArray();
        CheckForHex check = Obj(null, "hex_check", typeof(CheckForHex)).GetComponent<CheckForHex>();
        check.sensor = Obj(check.gameObject, "sensor").transform;
        check.sensor.localPosition = new Vector3(0f, 0f, 1.8f);
        controller.check_for_hex = check;
        Obj(player, "shadow", typeof(ShadowFollow)).GetComponent<ShadowFollow>().offset = new Vector3(0.2f, -0.45f, -0.2f);
        Obj(player, "shadow_quad", typeof(ShadowQuad));

        CameraControl cam = Obj(null, "Main Camera", typeof(CameraControl)).GetComponent<CameraControl>();
        cam.target = player.transform;
        cam.offset_pos = new Vector3(0f, 12f, -6f);
        Obj(null, "Projector", typeof(FollowPlayerXZ), typeof(KeepProjectorDown)).transform.position = new Vector3(0f, 5f, 0f);

        // prefabs
        GameObject follower = Engine.Prefab("Follower", typeof(FollowerController));
        Box(follower, new Vector3(0.5f, 0.5f, 1f), true);
        follower.GetComponent<FollowerController>().cars = cars.Select(c => Obj(follower, "model_" + c, typeof(MeshRenderer))).ToArray();
        core.follower = follower;
        core.banknote = Box(Engine.Prefab("money", typeof(Money)), new Vector3(0.6f, 0.5f, 0.6f), true);
        core.scissors = Box(Engine.Prefab("scissors", typeof(Scissors)), new Vector3(0.8f, 0.5f, 0.8f), true);
        core.hex_prefab = Box(Engine.Prefab("hex", typeof(Hex), typeof(Rigidbody)), new Vector3(1.6f, 0.2f, 1.6f), false);
        core.money_hex_prefab = Engine.Prefab("money_hex");
        Box(Obj(core.money_hex_prefab, "coin", typeof(HexMoney)), new Vector3(0.6f, 0.5f, 0.6f), true);

        // the screens
        core.player = player;
        core.scissors_if_longer_than = 3;
        core.scissors_probability = 0.5f;
        core.scissors_cut_amount = 3;
        core.shop_images = cars.Select(Sprite).ToArray();
        core.shop_names = cars;
        GameObject canvas = Obj(null, "Canvas", typeof(Awards), typeof(Rating));
        Recording recording = Obj(null, "Recording", typeof(Recording)).GetComponent<Recording>();
        Share share = Obj(null, "Share", typeof(Share)).GetComponent<Share>();
        share.subject_text = "Car Snake";
        share.message_text1 = "I collected";
        share.message_text2 = "cars in Car Snake!";
        share.gameurl = "https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier;
        SocialManager social = Obj(null, "SocialManager", typeof(SocialManager)).GetComponent<SocialManager>();
        social.achievements = new string[5];
        social.social_enabled = true;

        GameObject free = Panel(canvas, "pnl_free_money");
        GameObject start = core.pnl_start = Obj(canvas, "pnl_start");
        Label(start, "t_title", "CAR SNAKE");
        Btn(start, "btn_play", "play", core, "GameReady");
        core.t_money = Txt(canvas, "t_money", "0");
        Img(start, "img_active_car", null);
        Btn(start, "btn_shop", "shop", core, "GoShop");
        Btn(start, "btn_free_money", "free money here", free, "SetActive", true);
        Btn(start, "btn_language", "language", core, "GoScene", "language");
        Btn(start, "btn_leaderboard", "leaderboard", core, "ShowLeaderboard");
        Btn(start, "btn_achievements", "achievements", core, "ShowAchievements");
        Btn(start, "btn_reset", "reset", core, "ResetPrefs");
        GameObject commentary = Obj(start, "live_commentary", typeof(LiveCommentary), typeof(Animator));
        LiveCommentary live = commentary.GetComponent<LiveCommentary>();
        Btn(start, "btn_live_commentary", "live commentary", live, "RollIn");
        SteeringButtonToggle[] toggles = new[] { ("lc_off", "off", "LCOff"), ("lc_audio", "audio", "LCAudio"), ("lc_facecam", "face-cam", "LCFaceCam") }
            .Select(((string name, string label, string method) t) => {
                SteeringButtonToggle toggle = Btn(commentary, t.name, t.label, live, t.method).gameObject.AddComponent<SteeringButtonToggle>();
                toggle.gameObject.AddComponent<Image>();
                toggle.sprite_on = Sprite("toggle_on");
                toggle.sprite_off = Sprite("toggle_off");
                return toggle;
            }).ToArray();
        foreach (SteeringButtonToggle t in toggles) {
            foreach (SteeringButtonToggle other in toggles) t.GetComponent<Button>().onClick.AddListener(other, "Set", other == t);
        }
        live.lc_off = toggles[0];
        live.lc_audio = toggles[1];
        live.lc_facecam = toggles[2];

        GameObject running = core.pnl_running = Panel(canvas, "pnl_running");
        core.t_score = Txt(running, "t_score", "0");
        Btn(running, "btn_pause", "pause", core, "GamePause");
        foreach (string side in new[] { "left", "right" }) {
            EventTrigger steer = Obj(running, "btn_" + side, typeof(EventTrigger)).GetComponent<EventTrigger>();
            steer.gameObject.AddComponent<Image>().sprite = Sprite("arrow_" + side);
            string turn = side == "left" ? "TurnLeft" : "TurnRight";
            steer.pointerDown.AddListener(controller, turn, true);
            steer.pointerUp.AddListener(controller, turn, false);
        }
        GameObject hints = Obj(running, "hints", typeof(HideObject));
        foreach (string side in new[] { "left", "right" }) {
            Label(hints, "t_hint_" + side, "turn " + side).gameObject.AddComponent<FadeTextAlpha>().fade_time = 1.5f;
            Img(hints, "img_hint_" + side, "hand_" + side).gameObject.AddComponent<FadeColorAlpha>().fade_time = 1.5f;
        }
        GameObject how = core.pnl_how_to_play = Obj(running, "pnl_how_to_play");
        Btn(how, "btn_tap_to_start", "tap to start", core, "GameStart");
        Label(how, "t_collect", "collect as many cars as you can!");
        recording.info_audio = Img(running, "info_audio", "microphone").gameObject;

        GameObject over = core.pnl_gameover = Panel(canvas, "pnl_gameover");
        core.t_final_score = Txt(over, "t_final_score", "0");
        Label(over, "t_best", "best score");
        core.t_best_score = Txt(over, "t_best_score", "0");
        Btn(over, "btn_play_again", "play again", core, "RestartGame");
        Btn(over, "btn_watch_replay", "watch replay", recording, "ShowReplay").gameObject.AddComponent<EveryplayCheck>();
        Btn(over, "btn_share_replay", "share replay", recording, "ShareReplay").gameObject.AddComponent<EveryplayCheck>();
        Btn(over, "btn_share", "share", share, "ShareScreenshot");

        GameObject shop = core.pnl_shop = Panel(canvas, "pnl_shop");
        Img(shop, "img_chosen", null);
        core.shop_content = Obj(shop, "shop_content").transform;
        Btn(shop, "btn_back", "back", core, "CloseShop");
        GameObject item = core.shop_item_prefab = Engine.Prefab("item_shop_button", typeof(RectTransform), typeof(ShopItemButton));
        ShopItemButton shopItem = item.GetComponent<ShopItemButton>();
        shopItem.price = 20;
        Button select = item.AddComponent<Button>();
        select.onClick.AddListener(shopItem, "SelectButton");
        select.enabled = false;
        shopItem.item = Img(item, "item", null).gameObject;
        shopItem.item_name = Txt(item, "item_name", "");
        shopItem.button = Btn(item, "btn_buy", shopItem.price.ToString(), shopItem, "UnlockButton").gameObject;

        GameObject pause = core.pnl_pause = Panel(canvas, "pnl_pause");
        Label(pause, "t_paused", "paused");
        Btn(pause, "btn_continue", "continue", core, "GameResume").onClick.AddListener(pause, "SetActive", false);
        Btn(pause, "btn_main_menu", "main menu", core, "GameBackToMain");

        GameObject exit = core.pnl_exit = Panel(canvas, "pnl_exit");
        Label(exit, "t_leave", "do you want to leave?");
        Btn(exit, "btn_back_to_game", "back to game", exit, "SetActive", false);
        Btn(exit, "btn_exit", "exit", core, "GameExit");

        Awards awards = canvas.GetComponent<Awards>();
        Label(free, "t_free_money", "get some free money");
        Award(free, "award_rate", "rate the game", 30, awards, "RateForMoney");
        Award(free, "award_like", "like on facebook", 20, awards, "OpenURL", "https://www.facebook.com/carsnakegame");
        Award(free, "award_share", "tell friends about the game", 20, awards, "ShareForMoney");
        Btn(free, "btn_back", "back", free, "SetActive", false);
        GameObject confirm = awards.pnl_confirm = Panel(canvas, "pnl_confirm");
        Label(confirm, "t_awarded", "free money awarded!");
        awards.t_award = confirm.AddComponent<AwardConfirm>().t_award = Txt(confirm, "t_award", "");
        Btn(confirm, "btn_ok", "ok", confirm, "SetActive", false);

        Rating rating = canvas.GetComponent<Rating>();
        GameObject rate = rating.grp_rate = Panel(canvas, "grp_rate");
        Label(rate, "t_rate_title", "please rate this game");
        Label(rate, "t_rate_opinion", "Your opinion is important to me.");
        Label(rate, "t_rate_question", "Would you give this game a rating?");
        Btn(rate, "btn_yes", "yes", rating, "Rate").onClick.AddListener(rate, "SetActive", false);
        Btn(rate, "btn_no", "no", rating, "CloseDialog");
    }

    static GameObject Obj(GameObject parent, string name, params Type[] components) {
        GameObject g = new GameObject(name, components);
        if (parent) g.transform.SetParent(parent.transform, false);
        return g;
    }

    static GameObject Panel(GameObject parent, string name) {
        GameObject g = Obj(parent, name);
        g.SetActive(false);
        return g;
    }

    static GameObject Box(GameObject g, Vector3 size, bool trigger) {
        Collider c = g.AddComponent<Collider>();
        c.size = size;
        c.isTrigger = trigger;
        return g;
    }

    static Sprite Sprite(string name) => name == null ? null : new Sprite { name = name };

    static Text Txt(GameObject parent, string name, string text) {
        Text t = Obj(parent, name, typeof(Text)).GetComponent<Text>();
        t.text = text;
        return t;
    }

    // A label that MyLocale translates: its text_id is the English text.
    static Text Label(GameObject parent, string name, string text) {
        Text t = Txt(parent, name, text);
        t.gameObject.AddComponent<MyLocale>().text_id = text;
        return t;
    }

    static Image Img(GameObject parent, string name, string sprite) {
        Image i = Obj(parent, name, typeof(Image)).GetComponent<Image>();
        i.sprite = Sprite(sprite);
        return i;
    }

    static Button Btn(GameObject parent, string name, string label, UnityEngine.Object target, string method, params object[] args) {
        Button b = Label(parent, name, label).gameObject.AddComponent<Button>();
        b.onClick.AddListener(target, method, args);
        return b;
    }

    static void Award(GameObject parent, string name, string label, int money, Awards awards, string method, params object[] args) {
        Award award = Label(parent, name, label).gameObject.AddComponent<Award>();
        award.money = money;
        award.t_text = Txt(award.gameObject, "t_award_money", "");
        Button b = award.gameObject.AddComponent<Button>();
        b.onClick.AddListener(award, "UseAward");
        b.onClick.AddListener(awards, method, args);
    }
}
