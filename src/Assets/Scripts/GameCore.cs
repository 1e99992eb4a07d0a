/*
 * Central controller and static singleton for a snake-style driving round. It switches the start,
 * running, game over, shop and pause panels; keeps score, snake length, best score and money; and
 * spawns followers, banknotes, scissors and hexes. Other scripts call in through
 * GameCore.instance, which Start sets, so they rely on Start having run first. A round goes
 * GameReady, then GameStart, then GameOver; after that, an Update countdown fades the music before
 * GameOverShow saves results. Restarting reloads the scene. Money and best score persist in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameCore : MonoBehaviour {

    public static GameCore instance;

    public GameObject player;
    public GameObject hex_prefab;
    public GameObject money_hex_prefab;
    public GameObject pnl_start;
    public GameObject pnl_running;
    public GameObject pnl_gameover;
    public GameObject pnl_shop;
    public GameObject pnl_how_to_play;
    public GameObject pnl_exit;
    public GameObject pnl_pause;
    public Text t_score;
    public Text t_final_score;
    public Text t_best_score;
    public Text t_money;

    public int score;
    public int snake_length;
    public int best_score;
    public int money;
    public int character;

    public GameObject follower;
    public GameObject banknote;
    public GameObject scissors;

    private bool gameover;
    private bool gameover_shown;
    /// <summary>
    /// Seconds left in the game-over music fade. Volume is set to this value over 3, so it drops
    /// from full to silent.
    /// </summary>
    private float gameover_timer = 3;

    private bool is_scissors;
    public int scissors_if_longer_than;
    public float scissors_probability;
    public int scissors_cut_amount;

    public Transform shop_content;
    public GameObject shop_item_prefab;
    public GameObject[] characters;
    public Sprite[] shop_images;
    public string[] shop_names;

    /// <summary>
    /// Resolves the language before any Start runs. A saved choice wins; otherwise the system
    /// language name is used. The result is saved so later launches reuse it.
    /// </summary>
    void Awake() {
        GlobalVars.language = PlayerPrefs.HasKey("language") ? PlayerPrefs.GetString("language") : Application.systemLanguage.ToString();
        PlayerPrefs.SetString("language", GlobalVars.language);
        PlayerPrefs.Save();
    }

	// Use this for initialization
	void Start () {
        instance = this;
        Application.targetFrameRate = 80;
        score = 0;
        snake_length = 0;
        money = PlayerPrefs.HasKey("money") ? PlayerPrefs.GetInt("money") : 0;
        best_score = PlayerPrefs.HasKey("best_score") ? PlayerPrefs.GetInt("best_score") : 0;
        t_money.text = money.ToString();
        pnl_start.SetActive(true);
        pnl_running.SetActive(false);
        pnl_gameover.SetActive(false);
        pnl_shop.SetActive(false);
        PopulateShop();
        SetCharacter();
        // character is 1-based, so its sprite is shop_images[character - 1]. SetCharacter must run
        // first to load the value.
        GameObject.Find("img_active_car").GetComponent<Image>().sprite = shop_images[character - 1];
        // Writes a screenshot file at startup. GameOver later overwrites the same file name at the
        // crash.
        Application.CaptureScreenshot("carsnakescreenshot.png");
    }
	
	// Update is called once per frame
	void Update () {
        // Escape depends on the panel shown: it pauses while running, opens the exit prompt on the
        // start screen and restarts on the game over screen.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (pnl_running.activeSelf) {
                GamePause();
            }
            if (pnl_start.activeSelf) {
                GameExitPopUp();
            }
            if (pnl_gameover.activeSelf) {
                RestartGame();
            }
        }

        // After GameOver, the music volume falls linearly over 3 seconds; for example, at 1.5
        // seconds left it is 0.5. When the timer reaches 0, the music stops and the results panel
        // is shown once, guarded by gameover_shown.
        if (gameover) {
            if (gameover_timer > 0) {
                gameover_timer -= Time.deltaTime;
                GameObject.Find("snd_music_main").GetComponent<AudioSource>().volume = gameover_timer / 3;
            } else {
                gameover_timer = 0;
                if (!gameover_shown) {
                    GameObject.Find("snd_music_main").GetComponent<AudioSource>().Stop();
                    gameover_shown = true;
                    GameOverShow();
                }
            }
        }
	}

    void SetCharacter() {
        // Loads the selected car id from PlayerPrefs, defaulting to 1, before SetCarModel is
        // called.
        character = PlayerPrefs.HasKey("selected_item") ? PlayerPrefs.GetInt("selected_item") : 1;
        player.GetComponent<PlayerController>().SetCarModel();
    }

    /// <summary>
    /// Leaves the start panel and places the first follower. Gravity and movement are switched on
    /// only later, in GameStart.
    /// </summary>
    public void GameReady() {
        pnl_start.SetActive(false);
        pnl_running.SetActive(true);
        SpawnFollower();
        SoundManager.StartMusic("snd_music_main");
        FindObjectOfType<Recording>().StartLiveCommentary();
    }

    public void GameStart() {
        pnl_how_to_play.SetActive(false);
        if (Everyplay.IsSupported()) {
            Everyplay.StartRecording();
        }
        player.GetComponent<PlayerController>().rb.useGravity = true;
        player.GetComponent<PlayerController>().StartMoving();
    }

    public void GameOver() {
        // The stopped flag makes the crash logic run once per round, even when several triggers
        // call GameOver. Later calls do nothing.
        if (!player.GetComponent<PlayerController>().stopped) {
            gameover = true;
            SoundManager.Play("snd_fail");
            player.GetComponent<PlayerController>().stopped = true;
            player.GetComponent<PlayerController>().Crash();
            Application.CaptureScreenshot("carsnakescreenshot.png");
        }
    }

    /// <summary>
    /// Called once from Update when the fade ends. It saves the best score only when beaten, always
    /// saves money, then hands off to SocialManager.
    /// </summary>
    private void GameOverShow() {
        if (Everyplay.IsSupported()) {
            Everyplay.SetMetadata("score", score);
            Everyplay.StopRecording();
            Everyplay.FaceCamStopSession();
        }
        pnl_running.SetActive(false);
        pnl_gameover.SetActive(true);
        if (score > best_score) {
            best_score = score;
            PlayerPrefs.SetInt("best_score", best_score);
            PlayerPrefs.Save();
        }
        t_final_score.text = score.ToString();
        t_best_score.text = best_score.ToString();
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.Save();
        SocialManager.instance.ManageGameOver();
    }

    public void SaveMoney() {
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Restarts by reloading the active scene, so Start resets score and snake length.
    /// </summary>
    public void RestartGame() {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// score and snake_length both grow by one per follower, but only snake_length shrinks when
    /// scissors cut the snake.
    /// </summary>
    public void AddScore() {
        score ++;
        snake_length ++;
        t_score.text = score.ToString();
        SoundManager.Play("snd_point");
    }

    public void AddMoney(int amount) {
        money += amount;
        t_money.text = money.ToString();
        SoundManager.Play("snd_coin");
    }

    public void UpdateMoney() {
        t_money.text = money.ToString();
    }

    /// <summary>
    /// Spawns a hex at the sensor with a random x and z scale from 0.75 to 1.05. Random.Range(0, 3)
    /// gives 0, 1 or 2, so about one hex in three gets a money_hex placed 0.2 above it.
    /// </summary>
    public void NewHex(Transform pos) {
        GameObject temp = (GameObject)Instantiate(hex_prefab, pos.position, Quaternion.Euler(0f, 0f, 0f));
        temp.name = "hex";
        float scale = Random.Range(0.75f, 1.05f);
        temp.transform.localScale = new Vector3(scale, 1f, scale);
        int p = Random.Range(0, 3);
        if (p == 0) {
            GameObject money = (GameObject)Instantiate(money_hex_prefab, pos.position + Vector3.up * 0.2f, Quaternion.Euler(0f, 0f, 0f));
            money.name = "money_hex";
        }
    }

    /// <summary>
    /// Erases all saved prefs, including money, best score, language and selected car, then reloads
    /// the scene.
    /// </summary>
    public void ResetPrefs() {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Places a follower on a random Asphalt-tagged object, shifted -1 in x and +1 in z with y at
    /// 0, facing a random yaw. At least one Asphalt object must exist. Each spawn also rolls for a
    /// banknote and scissors.
    /// </summary>
    public void SpawnFollower() {
        Vector3 spawn_point = Vector3.zero;
        GameObject[] asphalt = GameObject.FindGameObjectsWithTag("Asphalt");
        spawn_point = asphalt[Random.Range(0, asphalt.Length)].transform.position;
        spawn_point.Set(spawn_point.x - 1, 0f, spawn_point.z + 1);
        GameObject temp = (GameObject)Instantiate(follower, spawn_point, Quaternion.Euler(0f, 0f, 0f));
        temp.name = "Follower";
        temp.tag = "Follower";
        temp.GetComponent<FollowerController>().SetCarModel();
        temp.transform.localRotation = Quaternion.Euler(0f, Random.Range(0, 360), 0f);
        SpawnMoney();
        SpawnScissors();
    }

    /// <summary>
    /// About 30 percent of follower spawns also place a banknote, using the same offset and a
    /// random yaw.
    /// </summary>
    public void SpawnMoney() {
        if (Random.Range(0.0f, 1.0f) < 0.3f) {
            Vector3 spawn_point = Vector3.zero;
            GameObject[] asphalt = GameObject.FindGameObjectsWithTag("Asphalt");
            spawn_point = asphalt[Random.Range(0, asphalt.Length)].transform.position;
            spawn_point.Set(spawn_point.x - 1, 0f, spawn_point.z + 1);
            GameObject temp = (GameObject)Instantiate(banknote, spawn_point, Quaternion.Euler(0f, 0f, 0f));
            temp.name = "money";
            temp.transform.localRotation = Quaternion.Euler(0f, Random.Range(0, 360), 0f);
        }
    }

    public void SpawnScissors() {
        if (!is_scissors) {
            // Only one scissors pickup exists at a time: is_scissors blocks new ones until
            // UseScissors clears it. The snake must also be longer than scissors_if_longer_than.
            if (Random.Range(0f, 1f) < scissors_probability && snake_length > scissors_if_longer_than) {
                is_scissors = true;
                Vector3 spawn_point = Vector3.zero;
                GameObject[] asphalt = GameObject.FindGameObjectsWithTag("Asphalt");
                spawn_point = asphalt[Random.Range(0, asphalt.Length)].transform.position;
                spawn_point.Set(spawn_point.x - 1, 0f, spawn_point.z + 1);
                GameObject temp = (GameObject)Instantiate(scissors, spawn_point, Quaternion.Euler(0f, 0f, 0f));
                temp.name = "scissors";
                temp.transform.localRotation = Quaternion.Euler(0f, Random.Range(0, 360), 0f);
            }
        }
    }

    public void UseScissors() {
        // Destroys followers whose queue slot is past the new length. For example, with length 7
        // and a cut of 3, slots 5 to 7 are destroyed. Cars still waiting are kept because their
        // follow flag is false.
        int new_length = snake_length - scissors_cut_amount;
        is_scissors = false;
        foreach(GameObject f in GameObject.FindGameObjectsWithTag("Follower")) {
            if (f.GetComponent<FollowerController>().follow && f.GetComponent<FollowerController>().pos_in_queue > new_length) {
                Destroy(f);
            }
        }
        snake_length -= scissors_cut_amount;
        SoundManager.Play("snd_cut");
    }

    /// <summary>
    /// Swaps the shown car: destroys the Character-tagged object, then reloads the selection
    /// through SetCharacter.
    /// </summary>
    public void CloseShop() {
        Destroy(GameObject.FindGameObjectWithTag("Character"));
        SetCharacter();
        pnl_shop.SetActive(false);
    }

    /// <summary>
    /// Shows the current car's sprite in img_chosen, using the same 1-based index as Start.
    /// </summary>
    public void GoShop() {
        pnl_shop.SetActive(true);
        GameObject.Find("img_chosen").GetComponent<Image>().sprite = shop_images[character - 1];
    }

    /// <summary>
    /// Creates one shop button per sprite, stacked downward from y -300 in steps of 270, so item 2
    /// sits at -570. Item ids and save names are 1-based, matching character. shop_names must be at
    /// least as long as shop_images.
    /// </summary>
    void PopulateShop() {
        Vector2 pos = Vector2.zero;
        pos.Set(0f, -300f);
        int i = 0;
        foreach(Sprite s in shop_images) {
            GameObject temp = (GameObject)Instantiate(shop_item_prefab, Vector3.zero, Quaternion.Euler(0f, 0f, 0f));
            temp.name = "item_shop_button";
            temp.transform.SetParent(shop_content, false);
            temp.GetComponent<RectTransform>().anchoredPosition = pos;
            temp.GetComponent<ShopItemButton>().item.GetComponent<Image>().sprite = s;
            temp.GetComponent<ShopItemButton>().item_save_name = (i + 1).ToString();
            temp.GetComponent<ShopItemButton>().item_id = i + 1;
            temp.GetComponent<ShopItemButton>().item_name.text = shop_names[i];
            if (i == 0) {
                Destroy(temp.GetComponent<ShopItemButton>().button);
                temp.GetComponent<Button>().enabled = true;
            }
            pos.y += -270f;
            i ++;
        }
    }

    /// <summary>
    /// Restores normal time first, because pausing sets timeScale to 0 and a scene reload does not
    /// reset it.
    /// </summary>
    public void GameBackToMain() {
        Time.timeScale = 1f;
        RestartGame();
    }

    public void GameExit() {
        Application.Quit();
    }

    public void GameExitPopUp() {
        pnl_exit.SetActive(true);
    }

    /// <summary>
    /// Freezes game time and pauses Everyplay recording if one is running.
    /// </summary>
    public void GamePause() {
        pnl_pause.SetActive(true);
        Time.timeScale = 0f;
        if(Everyplay.IsRecording()){
			Everyplay.PauseRecording();
		}
    }

    /// <summary>
    /// Restores time and resumes a paused recording; it does not change pnl_pause.
    /// </summary>
    public void GameResume() {
        Time.timeScale = 1f;
        if (Everyplay.IsPaused()) {
            Everyplay.ResumeRecording();
        }
    }

    public void ShowLeaderboard() {
        SocialManager.instance.ShowLeaderboard();
    }

    public void ShowAchievements() {
        SocialManager.instance.ShowAchievements();
    }

    public void GoScene(string scene) {
        SceneManager.LoadScene(scene);
    }
}
