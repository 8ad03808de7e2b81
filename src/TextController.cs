/*
 * Plays a dialogue from an array filled in the inspector, one entry per call to SiguienteTexto.
 * Each call builds the line, colours the text by speaker name, sets or hides both portraits and
 * types the line letter by letter in a coroutine. An entry with empty text brings the left
 * portrait to the front for three seconds, and RegresarHijo then advances unless the player has
 * already moved on. Once the entries run out, the decision object is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

/// <summary>
/// One dialogue entry. Name chooses the text colour and the "Name: " prefix, and an empty Text
/// turns the entry into a timed portrait pause.
/// </summary>
[System.Serializable]
public class MyArrayElement
{
    public string Name;
    public string Text;
    public Sprite ImageIzq;
    public Sprite ImageDerecha;
    public Color ColorText;
}

public class TextController : MonoBehaviour
{
    public MyArrayElement[] elements;
    /// <summary>
    /// Index of the next entry to show. It is incremented before typing starts, so while a line is
    /// typing it points one past that line.
    /// </summary>
    public int numTexto = 0;

    /// <summary>
    /// Seconds waited after each letter. At 4, a 10-letter line takes about 40 seconds to finish.
    /// </summary>
    public float velocidadMostrar = 4f;
    public TMP_Text textoCompleto;
    private string textoOriginal;
    private int indice;
    /// <summary>
    /// Handle of the running typing coroutine, kept so the next line can stop it.
    /// </summary>
    private Coroutine escritura;

    public Image imageIzq;
    public Image imageDer;

    public GameObject decision;

    public GameObject dialogoSiguiente;

    private void Start()
    {
        SiguienteTexto();
    }

    public void SiguienteTexto()
    {
        if (numTexto < elements.Length)
        {
            // For example, Name "Percy" and Text "Hola" give "Percy: Hola". An empty Name shows
            // only the text.
            if (string.IsNullOrEmpty(elements[numTexto].Name))
            {
                // No se proporcionó un nombre, mostramos solo el texto
                textoOriginal = elements[numTexto].Text;
            }
            else
            {
                // Se proporcionó un nombre, incluimos el nombre y el texto
                textoOriginal = elements[numTexto].Name + ": " + elements[numTexto].Text;
            }

            // The last sibling is drawn on top, so the left portrait covers the other UI children
            // until RegresarHijo moves it back.
            if (string.IsNullOrEmpty(elements[numTexto].Text))
            {
                imageIzq.transform.SetAsLastSibling();
                StartCoroutine(RegresarHijo());
            }

            indice = 0;
            textoCompleto.text = "";

            // Names not listed here keep whatever colour the previous line left and only log a
            // message.
            switch (elements[numTexto].Name)
            {

                case "Felipe":
                    if (ColorUtility.TryParseHtmlString("#FFFFFF", out Color nuevoColor1))
                    {
                        textoCompleto.color = nuevoColor1;
                    }
                    break;
                case "Irvin":
                    if (ColorUtility.TryParseHtmlString("#5C0042", out Color nuevoColor2))
                    {
                        textoCompleto.color = nuevoColor2;
                    }
                    break;
                case "Percy":
                    if (ColorUtility.TryParseHtmlString("#FFD62E", out Color nuevoColor3))
                    {
                        textoCompleto.color = nuevoColor3;
                    }
                    break;
                case "Phaswic":
                    if (ColorUtility.TryParseHtmlString("#1617AD", out Color nuevoColor4))
                    {
                        textoCompleto.color = nuevoColor4;
                    }
                    break;
                case "Joaquin":
                    if (ColorUtility.TryParseHtmlString("#56C5D7", out Color nuevoColor5))
                    {
                        textoCompleto.color = nuevoColor5;
                    }
                    break;
                case "Vigilante":
                    if (ColorUtility.TryParseHtmlString("#797979", out Color nuevoColor6))
                    {
                        textoCompleto.color = nuevoColor6;
                    }
                    break;
                case "Scott":
                    if (ColorUtility.TryParseHtmlString("#920004", out Color nuevoColor7))
                    {
                        textoCompleto.color = nuevoColor7;
                    }
                    break;
                case "???":
                    if (ColorUtility.TryParseHtmlString("#797979", out Color nuevoColor8))
                    {
                        textoCompleto.color = nuevoColor8;
                    }
                    break;
                case "Turba":
                    if (ColorUtility.TryParseHtmlString("#39FF36", out Color nuevoColor9))
                    {
                        textoCompleto.color = nuevoColor9;
                    }
                    break;
                case "Todos":
                    if (ColorUtility.TryParseHtmlString("#39FF36", out Color nuevoColor10))
                    {
                        textoCompleto.color = nuevoColor10;
                    }
                    break;
                case "":
                    if (ColorUtility.TryParseHtmlString("#000000", out Color nuevoColor11))
                    {
                        textoCompleto.color = nuevoColor11;
                    }
                    break;

                default:
                    Debug.Log("Default case executed.");
                    break;
            }

            imageDer.sprite = elements[numTexto].ImageDerecha;
            imageIzq.sprite = elements[numTexto].ImageIzq;
            // The increment comes after RegresarHijo has already read numTexto, which its timing
            // check relies on.
            numTexto++;

            // An Image with no sprite would draw a solid block, so it is made fully transparent
            // instead.
            if (imageDer.sprite == null)
            {
                imageDer.color = new Color(0f, 0f, 0f, 0f);
            }
            else
            {
                imageDer.color = new Color(1f, 1f, 1f, 1f);
            }

            if (imageIzq.sprite == null)
            {
                imageIzq.color = new Color(0f, 0f, 0f, 0f);
            }
            else
            {
                imageIzq.color = new Color(1f, 1f, 1f, 1f);
            }

            // Without this stop, the old coroutine would keep appending letters from the new line,
            // because both share indice and textoCompleto.
            if (escritura != null)
            {
                StopCoroutine(escritura);
            }
            escritura = StartCoroutine(MostrarTextoPorLetra());
        }
        else
        {
            // Every call after the last entry lands here again, with no further effect.
            decision.SetActive(true);
            if (dialogoSiguiente != null)
            {
                dialogoSiguiente.SetActive(true);
            }
        }

    }

    IEnumerator RegresarHijo()
    {
        int siguiente = numTexto + 1; // La entrada tras la vacía; un clic en la espera la deja atrás
        yield return new WaitForSeconds(3); // Espera 3 segundos
        imageIzq.transform.SetAsFirstSibling();
        // Suppose entry 4 is empty. Then siguiente is 5, and SiguienteTexto raises numTexto to 5
        // right after starting this coroutine. If the player clicks during the wait, numTexto
        // becomes 6 and the automatic advance is skipped.
        if (numTexto == siguiente)
        {
            SiguienteTexto();
        }
    }

    /// <summary>
    /// Adds one character per wait until indice reaches the end of textoOriginal, then ends.
    /// SiguienteTexto resets indice and the text before each run.
    /// </summary>
    IEnumerator MostrarTextoPorLetra()
    {
        while (indice < textoOriginal.Length)
        {
            textoCompleto.text += textoOriginal[indice];
            indice++;
            yield return new WaitForSeconds(velocidadMostrar);
        }
    }


}
