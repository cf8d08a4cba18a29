/*
 * Restores the saved slider value from PlayerPrefs, applies it to the mixer and saves it on
 * request. SetMasterVolume and SaveVolume are public and are not called in this file.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class Glosnosc : MonoBehaviour {
    public Slider VolumeSlider;
    public AudioMixer AudioMixer;

    public void Start() {
        VolumeSlider.value = PlayerPrefs.GetFloat("glosnosc", 1f);
    }

    public void SetMasterVolume() {//ustawDzwiek
        // The slider range 0..1 maps linearly onto -80..0; for example, 0.5 gives -40.
        AudioMixer.SetFloat("MasterVolume", Mathf.Lerp(-80f, 0f, VolumeSlider.value));
    }

    public void SaveVolume() {//zapiszGlosnosc
        PlayerPrefs.SetFloat("glosnosc", VolumeSlider.value);
        PlayerPrefs.Save();
    }

}
