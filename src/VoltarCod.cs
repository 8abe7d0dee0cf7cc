/*
 * Turns a performed input action into a back-button click and briefly pauses player input each
 * time it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;
using System.Collections;
using TMPro;


public class VoltarCod : MonoBehaviour
{

    public Button backButton;
    public PlayerInput playerInput;

    private void OnEnable()
    {
        StartCoroutine(AtivarDesativarPlayerInput());
    }

    public void ListenForEscapeKey(InputAction.CallbackContext context)
    {
        // Started and canceled callbacks are ignored, so one press clicks once.
        if(context.performed)
        {
            backButton.onClick.Invoke();
        }
    }

    private IEnumerator AtivarDesativarPlayerInput()
    {
        playerInput.enabled = false;
        yield return new WaitForSeconds(0.1f);
        playerInput.enabled = true;
    }


}
