/*
 * Drives the scripts through the stub engine with xUnit. Objects are built directly or through
 * Escena, time is stepped with Engine.Run, and the checks read text, colors, sibling order, mixer
 * levels and the requests the stub records. Start runs only inside Engine.Run, so tests that rely
 * on it run a frame first. The options test relies on PlayerPrefs being static: a second panel
 * reads back what the first one saved.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in's engine state is static, so every test lives in this one class and runs alone.
public class Pruebas
{
    [Fact]
    public void MenuCargaNivel1AbreEnlaceYSale()
    {
        Menu menu = new GameObject().AddComponent<Menu>();
        menu.Nivel1();
        menu.Opciones("https://juego.test/creditos");
        menu.Salir();
        Assert.Equal("Nivel1", SceneManager.LoadedScene);
        Assert.Equal("https://juego.test/creditos", Application.OpenedURL);
        Assert.True(Application.QuitRequested);
    }

    private static ControladorOpciones AbrirOpciones(AudioMixer musica, AudioMixer sonidos, Slider sliderMusica, Slider sliderSonido)
    {
        ControladorOpciones opciones = Escena.PanelOpciones(musica, sonidos, sliderMusica, sliderSonido);
        Engine.Run(0);
        return opciones;
    }

    [Fact]
    public void OpcionesFijanLosVolumenesYLosRestauranAlAbrirse()
    {
        AudioMixer musica = new AudioMixer(), sonidos = new AudioMixer();
        ControladorOpciones opciones = AbrirOpciones(musica, sonidos, new GameObject().AddComponent<Slider>(), new GameObject().AddComponent<Slider>());
        Assert.True(musica.GetFloat("Musica", out float decibelesMusica));
        Assert.Equal(0f, decibelesMusica);
        opciones.ControlMusica(0.5f);
        opciones.ControlSonidos(0.1f);
        Assert.True(musica.GetFloat("Musica", out decibelesMusica));
        // −6.02 is 20·log10(0.5), just as −20 below is 20·log10(0.1); the 0.01 tolerance absorbs
        // float rounding.
        Assert.Equal(-6.02f, decibelesMusica, 0.01f);
        // What is saved under Sonidos is the slider value, not decibels.
        Assert.Equal(0.1f, PlayerPrefs.GetFloat("Sonidos"));

        musica = new AudioMixer();
        sonidos = new AudioMixer();
        Slider sliderMusica = new GameObject().AddComponent<Slider>(), sliderSonido = new GameObject().AddComponent<Slider>();
        AbrirOpciones(musica, sonidos, sliderMusica, sliderSonido);
        Assert.True(musica.GetFloat("Musica", out decibelesMusica));
        Assert.True(sonidos.GetFloat("Sonidos", out float decibelesSonidos));
        Assert.Equal(-6.02f, decibelesMusica, 0.01f);
        Assert.Equal(-20f, decibelesSonidos, 0.01f);
        Assert.Equal(0.5f, sliderMusica.value);
        Assert.Equal(0.1f, sliderSonido.value);
    }

    [Fact]
    public void DialogoEscribeCadaEntradaConSuColorYRetratosYTerminaEnLasDecisiones()
    {
        TextController dialogo = Escena.Dialogo(0.1f,
            new MyArrayElement { Name = "Irvin", Text = "Hola", ImageIzq = new Sprite() },
            new MyArrayElement { Name = "Vigilante", Text = "" },
            new MyArrayElement { Name = "", Text = "Fin" });

        // One letter appears on the first frame and one more every 0.1 s, the delay passed to
        // Escena.Dialogo.
        Engine.Run(0);
        Assert.Equal("I", dialogo.textoCompleto.text);
        Engine.Run(0.1f);
        Assert.Equal("Ir", dialogo.textoCompleto.text);
        // Irvin: Hola has 11 characters, so its last one lands 1 s after the first.
        Engine.Run(1f);
        Assert.Equal("Irvin: Hola", dialogo.textoCompleto.text);
        Assert.Equal("#5C0042FF", dialogo.textoCompleto.color.ToString());
        Assert.Equal(new Color(1f, 1f, 1f, 1f), dialogo.imageIzq.color);
        Assert.Equal(new Color(0f, 0f, 0f, 0f), dialogo.imageDer.color);

        // The Vigilante entry has no sprites, so the click hides the left portrait at once and
        // moves it to sibling index 1.
        dialogo.SiguienteTexto();
        Assert.Equal(1, dialogo.imageIzq.transform.GetSiblingIndex());
        Assert.Equal(new Color(0f, 0f, 0f, 0f), dialogo.imageIzq.color);
        // An empty-text entry stays for about 3 s. It is still up after 2.9 s, and the next 0.1 s
        // brings Fin, with the left portrait moved first and F written.
        Engine.Run(2.9f);
        Assert.Equal("Vigilante: ", dialogo.textoCompleto.text);
        Assert.Equal(1, dialogo.imageIzq.transform.GetSiblingIndex());
        Engine.Run(0.1f);
        Assert.Equal(0, dialogo.imageIzq.transform.GetSiblingIndex());
        Assert.Equal("F", dialogo.textoCompleto.text);
        Assert.Equal("#000000FF", dialogo.textoCompleto.color.ToString());

        Engine.Run(1f);
        Assert.False(dialogo.decision.activeSelf);
        dialogo.SiguienteTexto();
        Assert.True(dialogo.decision.activeSelf);
        Assert.True(dialogo.dialogoSiguiente.activeSelf);
    }

    [Fact]
    public void DialogoSinDialogoSiguienteSoloMuestraLasDecisiones()
    {
        TextController dialogo = Escena.Dialogo(0.1f);
        // The end of the dialogue must still show decision when there is no dialogoSiguiente.
        dialogo.dialogoSiguiente = null;
        Engine.Run(0);
        Assert.True(dialogo.decision.activeSelf);
    }

    [Fact]
    public void DialogoConUnClicAntesDeTiempoNiDoblaLetrasNiSaltaEntradas()
    {
        // A click 0.05 s into Vigilante's wait jumps to Fin. Fi after 0.1 s means no letters were
        // doubled, and no decision after 3 s means the abandoned wait did not skip past Fin.
        TextController dialogo = Escena.Dialogo(0.1f, new MyArrayElement { Name = "Vigilante", Text = "" }, new MyArrayElement { Name = "", Text = "Fin" });
        Engine.Run(0.05f);
        dialogo.SiguienteTexto();
        Engine.Run(0.1f);
        Assert.Equal("Fi", dialogo.textoCompleto.text);
        Engine.Run(3f);
        Assert.False(dialogo.decision.activeSelf);
    }

    [Fact]
    public void TextoEscribeSuLineaLetraPorLetraCadaVezQueSeMuestra()
    {
        GameObject objeto = new GameObject();
        TMP_Text linea = objeto.AddComponent<TMP_Text>();
        linea.text = "Hola";
        objeto.AddComponent<Texto>();
        // There are three showings at one letter per 0.05 s. The second is cut short after Ho, so
        // the third must restart from H rather than carry on.
        for (int vez = 0; vez < 3; vez++)
        {
            foreach (string esperado in new[] { "H", "Ho", "Hol", "Hola" }.Take(vez == 1 ? 2 : 4))
            {
                Assert.Equal(esperado, linea.text);
                Engine.Run(0.05f);
            }
            // Hiding stops the object's coroutines in the stub, and showing it again calls
            // OnEnable, so the next pass expects the line to start over.
            objeto.SetActive(false);
            objeto.SetActive(true);
        }
    }
}
