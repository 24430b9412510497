/*
 * Plays sound effects from static state. Clips sit in a name-keyed dictionary and are loaded from
 * Resources under "Audio/SE/", either all at once by LoadSEs or lazily on first Play. Play ignores
 * names not in the dictionary and uses the one shared audioSource, which must be assigned before
 * any call; setting its clip replaces whatever was playing. The on flag is stored in PlayerPrefs,
 * and UpdateVolume applies it as a global listener volume of 1 or 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sound {
    private static AudioClip button;
    private static AudioClip heel;
    private static AudioClip shua;
    private static AudioClip coin;

    public static AudioSource audioSource;

    /// <summary>
    /// The clip fields are still null here, so the dictionary starts with four keys and null
    /// values, and these four names are the only ones Play accepts.
    /// </summary>
    private static Dictionary<string, AudioClip> all = new Dictionary<string, AudioClip>() {
        {"button", button}, {"heel", heel}, {"shua", shua}, {"coin", coin}
    };

    /// <summary>
    /// This runs during static initialisation, writing the default of 1 on the first launch.
    /// </summary>
    public static bool on = LoadOn();

    public static void LoadSEs() {
        string[] ids = {"button", "heel", "shua", "coin"};
        foreach (string id in ids) {
            AudioClip c = Resources.Load<AudioClip>("Audio/SE/" + id);
            all[id] = c;
        }
    }

    public static void Play(string soundName) {
        if (!all.ContainsKey(soundName)) { return; }
        AudioClip audioClip = all[soundName];
        // If Resources.Load finds nothing, null is stored again and the load is retried on the
        // next call.
        if (audioClip == null) {
            audioClip = Resources.Load<AudioClip>("Audio/SE/" + soundName);
            all[soundName] = audioClip;
        }
        audioSource.clip = audioClip;
        audioSource.Play();
    }

    public static void PlayButton() {
        Play("button");
    }

    public static void PlayHeel() {
        Play("heel");
    }

    public static void PlayShua() {
        Play("shua");
    }

    public static void PlayCoin() {
        Play("coin");
    }

    /// <summary>
    /// The new state takes effect at once and is saved right away, so it survives a restart.
    /// </summary>
    public static void Toggle() {
        on = !on;
        UpdateVolume();
        PlayerPrefs.SetInt("Sound.on", on ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static void UpdateVolume() {
        AudioListener.volume = on ? 1 : 0;
    }

    public static bool LoadOn() {
        if (!PlayerPrefs.HasKey("Sound.on")) {
            PlayerPrefs.SetInt("Sound.on", 1);
            PlayerPrefs.Save();
        }
        return PlayerPrefs.GetInt("Sound.on") == 1;
    }
}
