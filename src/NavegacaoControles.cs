/*
 * Selects firstButton whenever the controls panel is enabled. Each frame it checks the legacy
 * Input class so that Escape clicks backButton.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class NavegacaoControles : MonoBehaviour
{

    public Button firstButton;
    public Button backButton;

    void OnEnable()
    {
        firstButton.Select();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            backButton.onClick.Invoke();
        }
    }
}
