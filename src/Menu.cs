using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Nivel1()
    {
        // The scene named "Nivel1" must be in the build settings or loading fails.
        SceneManager.LoadScene("Nivel1");
    }

    public void Salir()
    {
        // Has no effect in the editor; only a built player quits.
        Application.Quit();
    }

    public void Opciones(string enlace)
    {
        Application.OpenURL(enlace);
    }
}
