/*
 * Arrow navigation for the audio panel. The sliders form a cycle with a reset button, outside the
 * array, placed between slider 2 and slider 0, and resetButonSelect tracks when it has focus. As
 * in Navegacao, Update maps the static lastSelectedButton back to an index every frame. A back
 * input clicks backButton, and OnEnable restores either the remembered slider or the reset button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;
using UnityEngine.Events;
using TMPro;

public class NavegacaoAudio : MonoBehaviour
{
    
    public Slider firstButton;
    public Slider[] buttons;
    public static Slider lastSelectedButton;
    [SerializeField] int lastSelectedButtonIndex;
    [SerializeField] int selectedButtonIndex;
    public Button resetButon;
    public bool resetButonSelect;

    public PlayerInput playerInput;

    public Button backButton;
    
    public static bool voltando;

    void Start()
    {
        
    }

    /// <summary>
    /// Index 0, which is also the state before any navigation, selects firstButton and sets the
    /// static. Any other index restores reset or the remembered slider, so lastSelectedButton must
    /// already be set.
    /// </summary>
    void OnEnable()
    {
        if(lastSelectedButtonIndex == 0){
            selectedButtonIndex = 0;
            firstButton.Select();
            lastSelectedButton = firstButton;
        } else {
            if(!resetButonSelect){
                lastSelectedButton.Select();
            } else{
                resetButon.Select();
            }
        }
        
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
        // Forces the highlight and selection every frame for the first two sliders, unless reset
        // is picked.
        if(!resetButonSelect && (lastSelectedButtonIndex == 0 || lastSelectedButtonIndex == 1)){
            lastSelectedButton.GetComponentInChildren<TextMeshProUGUI>().color = Color.yellow;
            lastSelectedButton.Select();
        }
    }


    /// <summary>
    /// Bound to an input action. Only the performed phase clicks backButton, so one press gives one
    /// back action.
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
                // Leaving reset upward lands on slider 2, the slider it follows in the cycle.
                if(resetButonSelect){
                    selectedButtonIndex = 2;
                    lastSelectedButton = buttons[selectedButtonIndex];
                    lastSelectedButtonIndex = selectedButtonIndex;
                    lastSelectedButton.Select();
                    resetButonSelect = false;
                } else {
                    // Up from slider 0 goes to reset instead of wrapping, so the branch below
                    // always just decrements.
                    if(selectedButtonIndex == 0){
                        resetButon.Select();
                        resetButonSelect = true;

                    } else {
                        selectedButtonIndex = (selectedButtonIndex == 0) ? buttons.Length - 1 : selectedButtonIndex - 1;
                        lastSelectedButton = buttons[selectedButtonIndex];
                        lastSelectedButtonIndex = selectedButtonIndex;
                        lastSelectedButton.Select();
                    }
                }
                
                
            }
            else if (navigationInput.y < 0) // Seta para baixo
            {
                // Leaving reset downward returns to slider 0, which closes the cycle 0, 1, 2,
                // reset.
                if(resetButonSelect){
                    selectedButtonIndex = 0;
                    lastSelectedButton = buttons[selectedButtonIndex];
                    lastSelectedButtonIndex = selectedButtonIndex;
                    lastSelectedButton.Select();
                    resetButonSelect = false;
                } else {
                    // Down from slider 2 enters reset. The cycle therefore visits indexes 0 to 2
                    // only, whatever the array length.
                    if(selectedButtonIndex == 2){
                        resetButon.Select();
                        resetButonSelect = true;
                    } else {
                        // The index here is not 2. The step wraps to 0 only from the last index.
                        selectedButtonIndex = (selectedButtonIndex == buttons.Length - 1) ? 0 : selectedButtonIndex + 1;
                        lastSelectedButton = buttons[selectedButtonIndex];
                        lastSelectedButtonIndex = selectedButtonIndex;
                        lastSelectedButton.Select();
                    }
                }
                
                
            }
        }
    }


    
}
