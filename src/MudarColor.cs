/*
 * Turns the first TextMeshPro text on or under this object red while the pointer hovers over it,
 * and back to white when the pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class MudarColor : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        gameObject.GetComponentInChildren<TextMeshProUGUI>().color = Color.red;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        gameObject.GetComponentInChildren<TextMeshProUGUI>().color = Color.white;
    }
}
