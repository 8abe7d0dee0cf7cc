/*
 * On a click, shows the linked recipe's result item in its forge's description panel, but only
 * while an inventory singleton exists.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.EventSystems;

public class ItemResultDesc : MonoBehaviour, IPointerClickHandler
{

    public RecipeController controller;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (Inventory.Singleton != null)
        {
            controller.ForjaController.AtualizarDesc(controller.MeuRecipe.ResultItem);
        }
    }

}
