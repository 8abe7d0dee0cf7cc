/*
 * Swaps this object's Image sprite between originalMaterial and materialHover as the pointer
 * enters and leaves. Each frame, Update writes this object into a static field shared by all
 * instances, which MandarObjeto hands to MenuFunctions.Voltar.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChangeImgVoltar : MonoBehaviour , IPointerEnterHandler, IPointerExitHandler
{
    public Sprite originalMaterial;
    public Sprite materialHover;
    [SerializeField] static GameObject objeto;

    /// <summary>
    /// With several instances active, the last one updated in a frame is the one returned.
    /// </summary>
    void Update()
    {
        objeto = gameObject;
    }

    public void OnPointerEnter(PointerEventData pointerEventData)
    {
        gameObject.GetComponent<Image>().sprite = materialHover;
    }

    public void OnPointerExit(PointerEventData pointerEventData)
    {
        gameObject.GetComponent<Image>().sprite = originalMaterial;
    }
    
    public static GameObject MandarObjeto(){
        return objeto;
    }
    
}
