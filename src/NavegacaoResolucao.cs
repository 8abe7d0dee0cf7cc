/*
 * Drives keyboard or gamepad navigation of a five-entry options menu: three value rows at indices
 * 0 to 2 and a pair of bottom buttons at 3 and 4. Input System callbacks call Navega with a
 * direction and VoltarDaResolucao with the back action. Vertical input moves the selection.
 * Horizontal input either clicks the current row's own left or right arrow button, found by its
 * scene name, or swaps between the two bottom buttons. Navega always writes selectedButtonIndex
 * and lastSelectedButtonIndex together, and the cached lastSelectedButton lets OnEnable restore
 * the previous selection when the menu reopens.
 */
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class NavegacaoResolucao : MonoBehaviour
{
    public Button firstButton;
    public Button[] buttons;
    /// <summary>
    /// Button last selected by this script; OnEnable reselects it whenever the stored index is not
    /// zero, so an earlier Navega call must have set it.
    /// </summary>
    private Button lastSelectedButton;
    /// <summary>
    /// Serialized so both indices show in the Inspector; OnEnable also reads index 0 as the cue to
    /// start again from firstButton.
    /// </summary>
    [SerializeField]
    private int lastSelectedButtonIndex;
    [SerializeField]
    private int selectedButtonIndex;
    public PlayerInput playerInput;
    public Button backButton;

    void Start()
    {
    }

    private void OnEnable()
    {     
        // Index 0 means either a fresh menu or a selection left on the first row; both restart on
        // firstButton and resync the cached button.
        if (lastSelectedButtonIndex == 0)
        {
            selectedButtonIndex = 0;
            firstButton.Select();
            lastSelectedButton = firstButton;
        }   
        else
        {
            lastSelectedButton.Select();
        }      
    }

    void Update()
    {
        // While one of the bottom buttons is current, its label is painted yellow and the button
        // is reselected every frame, so focus stays on it even if something else takes it.
        if (lastSelectedButtonIndex == 3 || lastSelectedButtonIndex == 4)
        {
            lastSelectedButton.GetComponentInChildren<TextMeshProUGUI>().color = Color.yellow;
            lastSelectedButton.Select();
        }
    }

    public void VoltarDaResolucao(InputAction.CallbackContext context)
    {
        if (context.performed)
        {
            // Reuses the back button's own click handlers rather than repeating its behaviour
            // here.
            backButton.onClick.Invoke();
        }
    }

    public void Navega(InputAction.CallbackContext context)
    {
        // Ignores the started and canceled phases, so one press moves exactly one step.
        if (context.performed)
        {
            Vector2 direction = context.ReadValue<Vector2>();
            if(direction.y > 0) //cima
            {
                // From either bottom button, up jumps to the last value row (index 2) rather than
                // stepping by one, so 4 does not land on 3.
                if (lastSelectedButtonIndex == 3 || lastSelectedButtonIndex == 4)
                {
                    selectedButtonIndex = 2;
                    lastSelectedButton = buttons[selectedButtonIndex];
                    lastSelectedButtonIndex = selectedButtonIndex;
                    lastSelectedButton.Select();
                }
                else
                {
                    // Steps up with wrap-around: from 0 it goes to buttons.Length - 1, which is
                    // index 4 with five buttons.
                    selectedButtonIndex = selectedButtonIndex == 0 ? buttons.Length - 1 : selectedButtonIndex - 1;

                    lastSelectedButton = buttons[selectedButtonIndex];
                    lastSelectedButtonIndex = selectedButtonIndex;
                    lastSelectedButton.Select();
                }            
            }
            else if (direction.y < 0) //baixo
            {
                // Down from either bottom button wraps to the first row.
                if (lastSelectedButtonIndex == 3 || lastSelectedButtonIndex == 4)
                {
                    selectedButtonIndex = 0;
                    lastSelectedButton = buttons[selectedButtonIndex];
                    lastSelectedButtonIndex = selectedButtonIndex;
                    lastSelectedButton.Select();
                }
                else
                {
                    // Steps down with wrap-around; from index 2 this reaches 3, the first bottom
                    // button.
                    selectedButtonIndex = selectedButtonIndex == buttons.Length - 1 ? 0 : selectedButtonIndex + 1;
                    lastSelectedButton = buttons[selectedButtonIndex];
                    lastSelectedButtonIndex = selectedButtonIndex;
                    lastSelectedButton.Select();
                }
            }
            else if (direction.x < 0) //esquerda
            {
                // Rows 0 to 2 each have their own left arrow button that changes the value, and
                // this presses it by name. GameObject.Find only finds active objects, so a missing
                // or hidden arrow makes the press do nothing.
                switch (lastSelectedButtonIndex)
                {
                    case 0:
                        GameObject left = GameObject.Find("Left Re");
                        if (left)
                        {
                            left.GetComponent<Button>().onClick.Invoke();
                        }
                        break;
                    case 1:
                        GameObject leftMode = GameObject.Find("Left Mo");
                        if (leftMode)
                        {
                            leftMode.GetComponent<Button>().onClick.Invoke();
                        }
                        break;
                    case 2:
                        GameObject idiomaLeft = GameObject.Find("IdiomaLeft");
                        if (idiomaLeft)
                        {
                            idiomaLeft.GetComponent<Button>().onClick.Invoke();
                        }
                        break;
                    // On the bottom row, left and right both just toggle between indices 3 and 4.
                    case 3:
                        selectedButtonIndex = 4;
                        lastSelectedButton = buttons[selectedButtonIndex];
                        lastSelectedButtonIndex = selectedButtonIndex;
                        lastSelectedButton.Select();
                        break;
                    case 4:
                        selectedButtonIndex = 3;
                        lastSelectedButton = buttons[selectedButtonIndex];
                        lastSelectedButtonIndex = selectedButtonIndex;
                        lastSelectedButton.Select();
                        break;
                }
            }
            else if (direction.x > 0) //direita
            {
                // Same mapping as the left branch, pressing the matching right arrow for rows 0 to
                // 2.
                switch (lastSelectedButtonIndex)
                {
                    case 0:
                        GameObject right = GameObject.Find("Right Re");
                        if (right)
                        {
                            right.GetComponent<Button>().onClick.Invoke();
                        }
                        break;
                    case 1:
                        GameObject rightMode = GameObject.Find("Right Mo");
                        if (rightMode)
                        {
                            rightMode.GetComponent<Button>().onClick.Invoke();
                        }
                        break;
                    case 2:
                        GameObject idiomaRight = GameObject.Find("IdiomaRight");
                        if (idiomaRight)
                        {
                            idiomaRight.GetComponent<Button>().onClick.Invoke();
                        }
                        break;
                    case 3:
                        selectedButtonIndex = 4;
                        lastSelectedButton = buttons[selectedButtonIndex];
                        lastSelectedButtonIndex = selectedButtonIndex;
                        lastSelectedButton.Select();
                        break;
                    case 4:
                        selectedButtonIndex = 3;
                        lastSelectedButton = buttons[selectedButtonIndex];
                        lastSelectedButtonIndex = selectedButtonIndex;
                        lastSelectedButton.Select();
                        break;
                }
            }
        }
    }
}
