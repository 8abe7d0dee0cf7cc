/*
 * Restarts the game by loading the first scene in the build and destroying the persistent
 * character object held in StatusPersonagem.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReiniciarJogo : MonoBehaviour
{

    public void ReiniciarGame()
    {
        SceneManager.LoadScene(0);
        Destroy(StatusPersonagem.ObjetoPersonagem);
    }

}
