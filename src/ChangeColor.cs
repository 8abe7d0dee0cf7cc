/*
 * Recolors a TextMeshPro label when its UI element is hovered or selected, and restores it on
 * exit, deselect, enable or TirarSelecao. Pointer entry on a Button stores that button in the
 * static lastSelectedButton of Navegacao and NavegacaoConfig, when such an object exists, and then
 * selects it. OnSelect therefore does the highlighting for both mouse and keyboard. With
 * aumentarFonte set, highlighted text is size 60 and normal text is size 55.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChangeColor : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
{
    Button eu;
    Slider euSlider;
    [SerializeField] TextMeshProUGUI Texto;
    Color CorHover = Color.yellow;
    int tamanhofonte = 60; 
    [SerializeField] Color Corpadrao;
    [SerializeField] bool aumentarFonte;

    public bool textoPreto;
    void Start()
    {
        if (gameObject.GetComponent<Button>())
        {
            eu = gameObject.GetComponent<Button>();
        }

    }

    void OnEnable(){
        OriginalColor();
    }
    
    /// <summary>
    /// Acts only when Start found a Button on this object. Otherwise hover does not select anything
    /// here, and the highlight comes only from OnSelect.
    /// </summary>
    public void OnPointerEnter(PointerEventData pointerEventData)
    {
        if (eu)
        {
            if (FindAnyObjectByType<Navegacao>())
            {
                Navegacao.lastSelectedButton = eu;
            }
            if (FindAnyObjectByType<NavegacaoConfig>())
            {
                NavegacaoConfig.lastSelectedButton = eu;
            }
        }
        if (eu) {
            eu.Select();
        }
    }

    public void OnSelect(BaseEventData pointerEventData)
    {
        Texto.color = CorHover;
        if(aumentarFonte){
            Texto.fontSize = tamanhofonte;
        }
    }

    public void OnPointerExit(PointerEventData pointerEventData)
    {
        OriginalColor();
    }
    /// <summary>
    /// Shared by exit, deselect, enable and TirarSelecao. The size drops to 55, against the 60 set
    /// in OnSelect, which gives the enlarge-on-select effect.
    /// </summary>
    private void OriginalColor()
    {
        Texto.color = Corpadrao;
        if(aumentarFonte){
            Texto.fontSize = tamanhofonte - 5;
        }
    }
    public void OnDeselect(BaseEventData pointerEventData)
    {
        OriginalColor();
    }
    public void TirarSelecao(){
        OriginalColor();
    }
    /// <summary>
    /// Returns the same value as textoPreto.
    /// </summary>
    public bool RetornaCor(){
        if(textoPreto){
            return true;
        }
        return false;
    }
}
