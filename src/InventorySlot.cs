using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


/// <summary>
/// A single inventory or equipment slot; myTag None means any item fits, any other tag accepts only
/// items with that tag.
/// </summary>
public class InventorySlot : MonoBehaviour, IPointerClickHandler
{
    /*Integração com o inventario na questão do gerenciadamento de slots/itens*/

    [SerializeField] private Inventory meuInvatario;

    [SerializeField] private InventoryItem myItem;
    public InventoryItem MyItem { get { return myItem; }set { myItem = value; } }
    public SlotTag myTag;


    private void Start()
    {
        meuInvatario = GetComponentInParent<Inventory>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        /* Funçao que permite a colocaçao nos slots de um item
         * Caso o slot possua nenhum item e seja equipavel, passa o a referencia do item para o slot e troca os botoes
         *      Caso quando equipavel apareça na tela se necessario, altera os parametros do personagem
         *Caso seja comum, apenas seta e troca os botoes
         */

        if (eventData.button == PointerEventData.InputButton.Left)
        {
            FindObjectOfType<ControleDescricao>().DesativarBotoes();

            // A click with nothing carried only closes the buttons.
            if (Inventory.carriedItem == null) { return; }
            else
            {
                if(myTag != SlotTag.None && Inventory.carriedItem.MyItem.itemTag != myTag)
                {
                    return;
                }
                else
                {
                    SetItem(Inventory.carriedItem);
                    
                }
            }
        }
            
    }
    /// <summary>
    /// Places item here; if the slot holds the same stackable Id, units move into the incoming item
    /// up to NumberStack.
    /// </summary>
    public void SetItem(InventoryItem item)
    {

        if (MyItem != null)
        {
            if (MyItem.MyItem.Stack && MyItem.MyItem.Id == item.MyItem.Id)
            {
                if (MyItem.quant < item.MyItem.NumberStack)
                {
                    // Example: NumberStack 10, slot 4, incoming 3 gives 7, and the old object is
                    // destroyed.
                    int quantTotal = MyItem.quant + item.quant;
                    if(quantTotal <= item.MyItem.NumberStack)
                    {
                        item.quant = quantTotal;
                        item.AtualizarDesc(item);
                        Destroy(MyItem.gameObject);
                    }
                    else if(quantTotal > item.MyItem.NumberStack)
                    {
                        // Example: slot 8, incoming 5, limit 10: 5 units move from the slot until
                        // incoming holds 10, leaving 3 in the old object.
                        while(item.quant < item.MyItem.NumberStack)
                        {
                            MyItem.quant--;
                            item.quant++;
                            item.AtualizarDesc(item);
                        }
                    }
                    
                }
            }

        }
        
        // carriedItem is cleared before reassigning, so the item stops following the pointer.
        Inventory.carriedItem = null;
        MyItem = item;
        MyItem.ActiveSlot = this;

        /* SetParent, que seta o inventory item como filho de invatario e da a transformaçao referente ao slot
         * CanvasGroup permite o contato do raycast para que o mouse entre em contato*/

        MyItem.transform.SetParent(this.transform);
        // Raycasts are turned back on so the placed item can be clicked and dragged again.
        MyItem.CanvasGroup.blocksRaycasts = true;

        /*Caso a tag instanciada seja de Equipavel verificar a tag do objeto
         * Caso seja a mesma, chama esse metodo atribuindo o slot e o objeto
         */

        if (myTag != SlotTag.None && MyItem.MyItem.itemTag == myTag )
        {
           // EquipEquipment runs only when the tags match, so ordinary slots never apply
           // equipment.
           Inventory.Singleton.EquipEquipment(myTag, MyItem);
        }
    }

}
