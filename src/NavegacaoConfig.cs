/*
 * Arrow navigation with wraparound over the options panel's buttons, sharing lastSelectedButton
 * with ChangeColor. On enable it restores the remembered button and turns PlayerInput off for 0.1
 * seconds, so input in that window is ignored. Update maps the static button back to an index
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.InputSystem;
using UnityEngine.Events;
using TMPro;

public class NavegacaoConfig : MonoBehaviour
{
    
    public Button firstButton;
    public Button[] buttons;
    public static Button lastSelectedButton;
    [SerializeField] int lastSelectedButtonIndex;
    [SerializeField] int selectedButtonIndex;

    public PlayerInput playerInput;

    public Button backButton;
    
    public static bool voltando;

    void OnEnable()
    {
        
        // Index 0 selects firstButton and resets the static, and index 1 also forces yellow text,
        // as Update does. Other indexes reselect the static button, which must already be set.
        if(lastSelectedButtonIndex == 0){
            selectedButtonIndex = 0;
            firstButton.Select();
            lastSelectedButton = firstButton;
        } else if(lastSelectedButtonIndex == 1){
            lastSelectedButton.GetComponentInChildren<TextMeshProUGUI>().color = Color.yellow;
            lastSelectedButton.Select();
        } else{
            lastSelectedButton.Select();
        }
        StartCoroutine(AtivarDesativarPlayerInput());
    }

    /// <summary>
    /// Waits 0.1 seconds of scaled time before re-enabling PlayerInput, so a time scale of 0 keeps
    /// it off.
    /// </summary>
    IEnumerator AtivarDesativarPlayerInput()
    {
        playerInput.enabled = false;
        yield return new WaitForSeconds(0.1f);
        playerInput.enabled = true;
    }
    void Update()
    {

        for (int i = 0; i < buttons.Length; i++)
        {
            if (lastSelectedButton == buttons[i])
            {
                lastSelectedButtonIndex = i;
                selectedButtonIndex = i;
                break;
            }
        }
        // Button 1 stays yellow and is reselected every frame while it is current.
        if(lastSelectedButtonIndex == 1){
            lastSelectedButton.GetComponentInChildren<TextMeshProUGUI>().color = Color.yellow;
            lastSelectedButton.Select();
        }
    }

        /// <summary>
        /// Only the performed phase clicks backButton.
        /// </summary>
        public void ListenForEscapeKey(InputAction.CallbackContext context)
    {
        if (context.performed)
        {
            backButton.onClick.Invoke();
        }
    }

    public void Navega(InputAction.CallbackContext context)
    {
        if (context.performed)
        {
            Vector2 navigationInput = context.ReadValue<Vector2>();
            if (navigationInput.y > 0) // Seta para cima
            {
                // Up from 0 wraps to the last button; with 3 buttons, 0 goes to 2. Down from the
                // last button wraps to 0.
                selectedButtonIndex = (selectedButtonIndex == 0) ? buttons.Length - 1 : selectedButtonIndex - 1;
                lastSelectedButton = buttons[selectedButtonIndex];
                lastSelectedButtonIndex = selectedButtonIndex;
                lastSelectedButton.Select();
            }
            else if (navigationInput.y < 0) // Seta para baixo
            {
                selectedButtonIndex = (selectedButtonIndex == buttons.Length - 1) ? 0 : selectedButtonIndex + 1;
                lastSelectedButton = buttons[selectedButtonIndex];
                lastSelectedButtonIndex = selectedButtonIndex;
                lastSelectedButton.Select();
            }
        }
    }

}
