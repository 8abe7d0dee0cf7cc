/*
 * Moves the persistent player character and gates its input. While any of the static flags for
 * menu, dialogue, forge, shop or battle is true, FixedUpdate discards movement. Update switches
 * the PlayerInput component off or on every frame and re-enables the interact action on
 * ControleColisao when input comes back.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerController : MonoBehaviour
{
    private static GameObject instance;
    [SerializeField] private float _speed;
    [SerializeField] private Animator _animator;

    private bool isWallking;

    private Vector2 _movementInput;
    public GameObject playerMenu;
    public static bool MenuAberto;
    public GameObject Config, Audio, Controles, Geral, StatusMenu, Inventario;
    public PlayerInput meuInput;
    public static bool DialogoAtivo;
    public static bool ForjaAtivo;
    public static bool LojaAtivo;

    public static bool ActiveBattle;

    void Awake()
    {
        // This also runs in duplicates, so a scene holding another player copy clears the dialogue
        // flag before that copy is destroyed.
        DialogoAtivo = false;
        DontDestroyOnLoad(this.gameObject);
        
        if (instance == null)
        {
            instance = this.gameObject;
            
        }
        else
        {
            Destroy(this.gameObject);
        }
        isWallking = false;
    }

    void FixedUpdate()
    {
        // The stored input is zeroed instead of only skipping the move. The player therefore stays
        // still after the flag clears, until OnAndar delivers a new value.
        if (MenuAberto || DialogoAtivo || ForjaAtivo || LojaAtivo || ActiveBattle)
    {
        _movementInput.x = 0; // Bloqueia o movimento horizontal
        _movementInput.y = 0; // Bloqueia o movimento vertical
    }

    // Normalizing keeps diagonal speed equal to straight speed, so (1,1) becomes about
    // (0.71,0.71). Inside FixedUpdate, Time.deltaTime returns the fixed step.
    Vector3 movement = new Vector3(_movementInput.x, _movementInput.y, 0).normalized;
    transform.position += movement * _speed * Time.deltaTime;

    UpdateAnimation();
}

    void Update() 
    {

        // Each frame the menu is closed, this re-enables input and toggles the interact action off
        // and on. It requires ControleColisao on this GameObject.
        if (!MenuAberto)
        {
            meuInput.enabled = true;
            gameObject.GetComponent<ControleColisao>().RebindInteractAction();
        }

        // This check comes after the block above, so a dialogue, forge, shop or battle flag
        // overrides that re-enable in the same frame.
        if(DialogoAtivo || ForjaAtivo || LojaAtivo || ActiveBattle)
        {
            meuInput.enabled = false;
        }
        else
        {
            // StatusMenu and Inventario are tested through Unity's object-to-bool conversion, so
            // all six submenus must be assigned for this branch to run.
            if (MenuAberto && Config != null && Geral != null && Audio != null && Controles != null && StatusMenu && Inventario)
            {
                if (Config.activeSelf || Geral.activeSelf || Audio.activeSelf || Controles.activeSelf || StatusMenu.activeSelf || Inventario.activeSelf)
                {
                    meuInput.enabled = false; // Desabilita o PlayerInput 
                }
                else if (playerMenu.activeSelf)
                {
                meuInput.enabled = true;
                gameObject.GetComponent<ControleColisao>().RebindInteractAction();
                }
                
            }
        }
    }

    void UpdateAnimation()
    {
        // Horizontal and Vertical are written only while moving, so on stopping they keep the last
        // direction.
        if (_movementInput.magnitude > 0)
        {
            _animator.SetFloat("Horizontal", _movementInput.x);
            _animator.SetFloat("Vertical", _movementInput.y);
            isWallking = true;
            _animator.SetBool("isWallking", isWallking);
        }
        else
        {
            // Parado
            isWallking = false;
            _animator.SetBool("isWallking", isWallking);
        }
    }

    private void OnAndar(InputValue inputValue)
    {
        if(!MenuAberto)
        {
            _movementInput = inputValue.Get<Vector2>();
        }
        
    }

    public void OnAbrirMenu()
    {
        if (playerMenu != null)
        {
            if (!MenuAberto)
            {
                playerMenu.SetActive(true);
                MenuAberto = true;
            }
            else
            {
                // A second press closes the menu only when no submenu is open.
                if(!Config.activeSelf && !Audio.activeSelf && !Controles.activeSelf && !Geral.activeSelf && MenuAberto && !StatusMenu.activeSelf && !Inventario.activeSelf)
                {
                    playerMenu.SetActive(false);
                    MenuAberto = false;
                }
                
                
            }
        }
        
    }

    public void OnSair()
    {
        if (playerMenu != null)
        {
            
                // This closes the main menu under the same rule as OnAbrirMenu, but it never opens
                // it.
                if(!Config.activeSelf && !Audio.activeSelf && !Controles.activeSelf && !Geral.activeSelf && MenuAberto && !StatusMenu.activeSelf && !Inventario.activeSelf)
                {
                    playerMenu.SetActive(false);
                    MenuAberto = false;
                }
                
                
            
        }

    }

}
