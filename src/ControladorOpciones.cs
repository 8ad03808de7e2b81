/*
 * Keeps the music and effects mixer volumes in step with two sliders and PlayerPrefs. Start
 * reapplies the saved linear levels (default 1) and moves the sliders to them, and each handler
 * applies and saves a new slider value.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class ControladorOpciones : MonoBehaviour
{
    [SerializeField] private AudioMixer audioMusica;
    [SerializeField] private AudioMixer audioSonidos;

    [SerializeField] private Slider sliderMusica;
    [SerializeField] private Slider sliderSonido;

    private void Start()
    {
        // A linear level becomes decibels as 20·log10, so 1 gives 0 dB and 0.5 about −6 dB.
        audioMusica.SetFloat("Musica", Mathf.Log10(PlayerPrefs.GetFloat("Musica", 1f)) * 20);
        audioSonidos.SetFloat("Sonidos", Mathf.Log10(PlayerPrefs.GetFloat("Sonidos", 1f)) * 20);

        sliderMusica.value = PlayerPrefs.GetFloat("Musica", 1f);
        sliderSonido.value = PlayerPrefs.GetFloat("Sonidos", 1f);

    }

    public void ControlMusica(float sliderMusica)
    {
        audioMusica.SetFloat("Musica", Mathf.Log10(sliderMusica) * 20);
        PlayerPrefs.SetFloat("Musica", sliderMusica);
    }

    public void ControlSonidos(float sliderSonidos)
    {
        audioSonidos.SetFloat("Sonidos", Mathf.Log10(sliderSonidos) * 20);
        PlayerPrefs.SetFloat("Sonidos", sliderSonidos);
    }
 
}
