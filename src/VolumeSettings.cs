/*
 * Binds three sliders to the Master, Musica and Efeitos mixer parameters and keeps their values in
 * PlayerPrefs. Start restores the saved values into the sliders and the mixer. Each Set method
 * reads its slider, applies the value and saves all three.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class VolumeSettings : MonoBehaviour
{
    [SerializeField] private AudioMixer audioMixer;
    [SerializeField] private Slider slidergeral;
    [SerializeField] private Slider slidermusica;
    [SerializeField] private Slider sliderfeito;
    private float volumegeral;
    private float volumemusica;
    private float volumeefeito;

    void Start()
    {
        LoadGame();
    }

    public void SetGeralVolume()
    {
        volumegeral = slidergeral.value;
        // Converts the linear slider value to decibels: 1 gives 0 dB, 0.5 about -6 dB, and 0.1
        // gives -20 dB.
        audioMixer.SetFloat("Master", Mathf.Log10(volumegeral) * 20);
        SaveGame();
    }

    public void SetMusicaVolume()
    {
        volumemusica = slidermusica.value;
        audioMixer.SetFloat("Musica", Mathf.Log10(volumemusica) * 20);
        SaveGame();
    }

    public void SetEfeitoVolume()
    {
        volumeefeito = sliderfeito.value;
        audioMixer.SetFloat("Efeitos", Mathf.Log10(volumeefeito) * 20);
        SaveGame();
    }

    /// <summary>
    /// Writes all three values every time, so one slider change also re-saves the other two as
    /// currently held.
    /// </summary>
    public void SaveGame()
    {
        PlayerPrefs.SetFloat("Geral", volumegeral);
        PlayerPrefs.SetFloat("Musica", volumemusica);
        PlayerPrefs.SetFloat("Efeito", volumeefeito);
        PlayerPrefs.Save();
    }

    public void LoadGame()
    {
        // Half volume is the default when nothing has been saved yet.
        volumegeral = PlayerPrefs.GetFloat("Geral", 0.5f);
        volumemusica = PlayerPrefs.GetFloat("Musica", 0.5f);
        volumeefeito = PlayerPrefs.GetFloat("Efeito", 0.5f);

        slidergeral.value = volumegeral;
        slidermusica.value = volumemusica;
        sliderfeito.value = volumeefeito;

        audioMixer.SetFloat("Master", Mathf.Log10(slidergeral.value) * 20);
        audioMixer.SetFloat("Musica", Mathf.Log10(slidermusica.value) * 20);
        audioMixer.SetFloat("Efeitos", Mathf.Log10(sliderfeito.value) * 20);
    }

}
