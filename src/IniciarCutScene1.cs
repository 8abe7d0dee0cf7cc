using UnityEngine;

/// <summary>
/// Starts the opening dialogue when the scene loads.
/// </summary>
public class IniciarCutScene1 : MonoBehaviour
{
    /*Script que ocasiona o inicio da CutScene1 do Jogo*/
    public SistemaDialogo dialogo;
    public Conversa conversa;

    private void Start()
    {
        // The second argument is passed as null.
        dialogo.IniciarDialogo(conversa, null);
    }
}
