/*
 * Pauses player input for a tenth of a second whenever the shop is enabled, and closes the shop by
 * destroying its whole enclosing canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;


public class LojaAdjust : MonoBehaviour
{
    public PlayerInput playerInput;

    private void OnEnable()
    {
        StartCoroutine(AtivarDesativarPlayerInput());
    }

    public void Fechar()
    {
        Destroy(GetComponentInParent<Canvas>().gameObject);
        PlayerController.LojaAtivo = false;
    }

    private IEnumerator AtivarDesativarPlayerInput()
    {
        playerInput.enabled = false;
        yield return new WaitForSeconds(0.1f);
        playerInput.enabled = true;
    }
}
