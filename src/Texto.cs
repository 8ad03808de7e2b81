using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Texto : MonoBehaviour
{
    private float velocidadMostrar = 0.05f;
    private TMP_Text textoCompleto;
    private string textoOriginal;
    private int indice;

    // Start is called before the first frame update
    void Start()
    {
    }


    /// <summary>
    /// Reads whatever text the component holds when enabled, so the full line must be set before
    /// activation.
    /// </summary>
    public void OnEnable()
    {
        // Obtén referencias a los componentes TMP_Text en el nuevo objeto activado
        textoCompleto = GetComponent<TMP_Text>();

        // Obtén el texto original de tu TextMeshPro
        textoOriginal = textoCompleto.text;


        // Inicializa el índice y muestra el texto letra por letra
        indice = 0;
        textoCompleto.text = "";

        // Comienza la coroutine para mostrar el texto letra por letra
        StartCoroutine(MostrarTextoPorLetra());
    }

    // Puts the whole line back for the next OnEnable to read.
    void OnDisable()
    {
        textoCompleto.text = textoOriginal;
    }
        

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
