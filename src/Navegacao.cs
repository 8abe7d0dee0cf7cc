/*
 * Arrow-key and gamepad navigation over a list of buttons, with wraparound. It shares the static
 * lastSelectedButton with ChangeColor, so mouse hover and arrows agree on the current button.
 * Update maps that button back to an index every frame, so a hover changes where the next arrow
 * press starts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;
using TMPro;

public class Navegacao : MonoBehaviour
{
    
    public Button firstButton;
    public Button[] buttons;
    public static Button lastSelectedButton;
    [SerializeField] int lastSelectedButtonIndex;
    [SerializeField] int selectedButtonIndex;
    public PlayerInput playerInput;

    void Start()
    {
        selectedButtonIndex = 0;
        lastSelectedButtonIndex = 0;
        lastSelectedButton = firstButton;
        firstButton.Select();
    }

    /// <summary>
    /// Start selects firstButton, and later enables reselect the remembered index, so returning to
    /// the menu restores the prior choice.
    /// </summary>
    void OnEnable()
    {
        buttons[lastSelectedButtonIndex].Select();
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
        // Recolors the first button's text yellow every frame while index 0 is current.
        if(lastSelectedButtonIndex == 0){
            firstButton.GetComponentInChildren<TextMeshProUGUI>().color = Color.yellow;
        }
    }
    public void Navega(InputAction.CallbackContext context)
    {
        if (context.performed)
        {
            Vector2 navigationInput = context.ReadValue<Vector2>();
            if (navigationInput.y > 0) // Seta para cima
            {
                // Up from 0 wraps to the last button; with 4 buttons, 0 goes to 3. Down from the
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
