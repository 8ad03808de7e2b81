// What the scenes would hold, built and wired as the engine's loader does; the tests use it too.
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Each builder creates fresh GameObjects, fills in the component's references and returns the
/// component the caller works with.
/// </summary>
public static class Escena
{
    public static ControladorOpciones PanelOpciones(AudioMixer musica, AudioMixer sonidos, Slider sliderMusica, Slider sliderSonido)
    {
        ControladorOpciones panel = new GameObject().AddComponent<ControladorOpciones>();
        // Each string must exactly name a serialized field on ControladorOpciones, so renaming one
        // of those fields means updating the matching string here.
        Engine.SetSerializedField(panel, "audioMusica", musica);
        Engine.SetSerializedField(panel, "audioSonidos", sonidos);
        Engine.SetSerializedField(panel, "sliderMusica", sliderMusica);
        Engine.SetSerializedField(panel, "sliderSonido", sliderSonido);
        return panel;
    }

    // Both portraits share one parent; the choices and the next dialogue start inactive.
    public static TextController Dialogo(float velocidadMostrar, params MyArrayElement[] elementos)
    {
        // Parent object for the two portraits, reachable only through their transforms.
        GameObject retratos = new GameObject();
        TextController dialogo = new GameObject().AddComponent<TextController>();
        dialogo.textoCompleto = new GameObject().AddComponent<TMP_Text>();
        dialogo.imageIzq = new GameObject().AddComponent<Image>();
        dialogo.imageDer = new GameObject().AddComponent<Image>();
        dialogo.imageIzq.transform.SetParent(retratos.transform);
        dialogo.imageDer.transform.SetParent(retratos.transform);
        dialogo.decision = new GameObject();
        dialogo.decision.SetActive(false);
        dialogo.dialogoSiguiente = new GameObject();
        dialogo.dialogoSiguiente.SetActive(false);
        dialogo.velocidadMostrar = velocidadMostrar;
        // With no elements passed, params supplies an empty array, not null; the array is stored
        // by reference, so later changes made by the caller show in the dialogue.
        dialogo.elements = elementos;
        return dialogo;
    }
}
