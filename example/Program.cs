// Plays the engine's part: builds what the scenes would hold, runs frames and sends a player's clicks.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

// Runs frames for the given seconds and prints what is seen each time it changes.
void Jugar(float segundos, Func<string> visto)
{
    // Null at first, so the first view always prints; later views print only when they change.
    string antes = null;
    // Frame 0 plus one frame per hundredth of a second (1.5 s gives 151 frames); with 0 s only
    // frame 0 runs, and it advances no time.
    for (int frame = 0; frame <= segundos * 100; frame++)
    {
        Engine.Run(frame == 0 ? 0f : 0.01f);
        string ahora = visto();
        if (ahora != antes)
        {
            antes = ahora;
            Console.WriteLine($"[{Engine.Now:0.00} s] {antes}");
        }
    }
}

Console.WriteLine("== Opciones");
AudioMixer musica = new AudioMixer(), sonidos = new AudioMixer();
Slider sliderMusica = null, sliderSonido = null;
// Each call gives the panel new sliders but the same two mixers, so reopening shows what the panel
// restores by itself.
ControladorOpciones AbrirOpciones()
{
    sliderMusica = new GameObject().AddComponent<Slider>();
    sliderSonido = new GameObject().AddComponent<Slider>();
    return Escena.PanelOpciones(musica, sonidos, sliderMusica, sliderSonido);
}
string Niveles()
{
    musica.GetFloat("Musica", out float decibelesMusica);
    sonidos.GetFloat("Sonidos", out float decibelesSonidos);
    return $"música {decibelesMusica:0.00} dB (slider {sliderMusica.value}), sonidos {decibelesSonidos:0.00} dB (slider {sliderSonido.value})";
}
ControladorOpciones opciones = AbrirOpciones();
// Start is called only inside a frame, so each zero-second run lets a newly opened panel start
// before its levels print.
Jugar(0, Niveles);
opciones.ControlMusica(0.5f);
Jugar(0, Niveles);
opciones.ControlSonidos(0.25f);
Jugar(0, Niveles);
Console.WriteLine("Se abren de nuevo las opciones");
AbrirOpciones();
Jugar(0, Niveles);

Console.WriteLine("== Diálogo");
TextController dialogo = Escena.Dialogo(0.05f,
    new MyArrayElement { Name = "Felipe", Text = "¿Hay alguien?", ImageIzq = new Sprite() },
    new MyArrayElement { Name = "Irvin", Text = "Aquí.", ImageDerecha = new Sprite() },
    new MyArrayElement { Name = "Vigilante", Text = "", ImageIzq = new Sprite() },
    new MyArrayElement { Name = "", Text = "Pasos.", ImageIzq = new Sprite(), ImageDerecha = new Sprite() });
string Retrato(Image imagen) => (imagen.color.a > 0 ? "visible" : "oculto") + " en el puesto " + imagen.transform.GetSiblingIndex();
Func<string> pantalla = () => $"\"{dialogo.textoCompleto.text}\" {dialogo.textoCompleto.color}; retrato izquierdo {Retrato(dialogo.imageIzq)}, derecho {Retrato(dialogo.imageDer)}"
    + (dialogo.decision.activeSelf && dialogo.dialogoSiguiente.activeSelf ? "; aparecen las decisiones" : "");
// Each pause outlasts the typing at 0.05 s a letter. The 4.5 s also covers the roughly 3 s that
// the tests show an empty-text entry (Vigilante) waiting before Pasos. starts by itself, so the
// third click ends the dialogue.
foreach (float segundos in new[] { 1.5f, 1.5f, 4.5f })
{
    Jugar(segundos, pantalla);
    Console.WriteLine("Clic");
    dialogo.SiguienteTexto();
}
Jugar(0, pantalla);

Console.WriteLine("== Texto");
GameObject cartel = new GameObject();
// The object is inactive while Texto is added, so the stub holds back OnEnable until
// SetActive(true), when the line already reads Nivel 1.
cartel.SetActive(false);
TMP_Text linea = cartel.AddComponent<TMP_Text>();
linea.text = "Nivel 1";
cartel.AddComponent<Texto>();
cartel.SetActive(true);
Jugar(0.5f, () => linea.text);

Console.WriteLine("== Menú");
Menu menu = new GameObject().AddComponent<Menu>();
// The stub's Application and SceneManager print each request, so these three calls show up as
// lines of output.
menu.Opciones("https://example.com/opciones");
menu.Nivel1();
menu.Salir();
