using UnityEngine;

public static class SoundManager {

    public static void StartMusic(string name) {
        AudioSource music = GameObject.Find(name).GetComponent<AudioSource>();
        music.volume = 1f;
        music.Play();
    }

    public static void Play(string name) {
        GameObject.Find(name).GetComponent<AudioSource>().Play();
    }
}
