/*
 * Loads a scene by build index, replacing the current one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CutScene : MonoBehaviour
{
    public void MudarCena(int NumeroCena)
    {
        SceneManager.LoadScene(NumeroCena);
    }
}
