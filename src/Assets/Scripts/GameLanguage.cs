/*
 * Saves a chosen language in GlobalVars and PlayerPrefs, then returns to the game scene. Escape
 * returns to the game scene without changing the language.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameLanguage : MonoBehaviour {

    public void SetLanguage(string lang) {
        GlobalVars.language = lang;
        PlayerPrefs.SetString("language", GlobalVars.language);
        PlayerPrefs.Save();
        SceneManager.LoadScene("game");
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            SceneManager.LoadScene("game");
        }
    }
}
