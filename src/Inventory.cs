using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Owns the inventory and equipment slots, the item being dragged, and the stat changes caused by
/// equipping.
/// </summary>
public class Inventory : MonoBehaviour
{
    public static Inventory Singleton;
    public static InventoryItem carriedItem;
    [SerializeField] GameObject inv;

    [SerializeField] InventorySlot[] inventorySlots;
    [SerializeField] InventorySlot[] equipmentSlots;

    [SerializeField] Transform draggablesTransform;
    [SerializeField] InventoryItem itemPrefab;

    [SerializeField] Item[] items;

    [SerializeField] Button giveItemBtn;

    ControleDescricao controleDescricao;

    private void Awake()
    {
        // The last Inventory to wake becomes Singleton; other scripts reach the inventory through
        // it.
        Singleton = this;
        giveItemBtn.onClick.AddListener(() => SpawnInventoryItem());
        // Found once at wake; RemoverEquip and PassarStatus rely on it to refresh the status
        // display.
        controleDescricao = FindObjectOfType<ControleDescricao>();
    }

    /// <summary>
    /// Returns the total quantity of an id summed over all stacks; returns 0 when none is held.
    /// </summary>
    public int ProcurarItens(int _id)
    {
        int quant = 0;

        for (int i = 0; i < inventorySlots.Length; i++)
        {
            if (inventorySlots[i].MyItem != null)
                if (inventorySlots[i].MyItem.MyItem.Id == _id)
                {
                    quant += inventorySlots[i].MyItem.quant;
                }
        }
        return quant;
    }

    /// <summary>
    /// Discards up to Quantidade units of the id, one per DescartarItem call, moving on to later
    /// slots once a stack runs out.
    /// </summary>
    public void GastarItens(int _id, int Quantidade)
    {
        int quant = Quantidade;
        int j = 0;
        
        for (int i = 0; i < inventorySlots.Length; i++)
        {
            if (inventorySlots[i].MyItem != null)
                if (inventorySlots[i].MyItem.MyItem.Id == _id)
                {
                    // The inner loop also stops when the slot empties, so leftover quantity
                    // carries over to the next matching slot.
                    for(j = 0; j < quant && Quantidade > 0; j++)
                    {
                        if (inventorySlots[i].MyItem != null)
                        {
                            inventorySlots[i].MyItem.DescartarItem();
                            Quantidade--;
                        }
                    }
                    if (Quantidade == 0)
                        return;
                }
        }
    }

    private void Update()
    {
        // The carried item follows the mouse each frame until it is dropped.
        if (carriedItem == null) return;

        carriedItem.transform.position = Input.mousePosition;
    }

    public void SetCarriedItem(InventoryItem item)
    {
        // When picking up from an equipment slot, a carried item of another tag cancels the swap;
        // otherwise the slot is unequipped first.
        if (item.ActiveSlot.myTag != SlotTag.None)
        {
            if (carriedItem != null)
                if (carriedItem.MyItem.itemTag != item.MyItem.itemTag)
                    return;
            EquipEquipment(item.ActiveSlot.myTag, null);
        }

        if (carriedItem != null)
        {
            if (item.ActiveSlot.myTag != SlotTag.None)
                if (item.ActiveSlot.myTag != carriedItem.MyItem.itemTag)
                    return;
            // The item in hand is placed in the slot being clicked, and the clicked item becomes
            // the new carried item.
            item.ActiveSlot.SetItem(carriedItem);
        }

        carriedItem = item;
        // Lets clicks pass through the dragged item to the slot underneath.
        carriedItem.CanvasGroup.blocksRaycasts = false;

        item.transform.SetParent(draggablesTransform);
        // Slots whose child item was just taken away are cleared so they count as empty.
        for (int i = 0; i < inventorySlots.Length; i++)
        {
            if (inventorySlots[i].GetComponentInChildren<InventoryItem>() == null)
            {
                inventorySlots[i].MyItem = null;
            }
        }
    }

    /// <summary>
    /// A null item unequips that slot and resets its stored id to 0. A non-null item only swaps
    /// stats when the slot already holds something; equipping into an empty slot changes nothing
    /// here.
    /// </summary>
    public void EquipEquipment(SlotTag tag, InventoryItem item = null)
    {
        switch (tag)
        {
            // The equipment slot order is fixed: Head 0, Chest 1, Legs 2, Feet 3, Ring 4, Sword 5;
            // RetornoEquip and RemoveAll use the same indices.
            case SlotTag.Head: //Type 0

                //Se item nao estiver nulo e o Slot ja tiver com algo equipado, Remove o deq
                if (item != null && equipmentSlots[0].MyItem != null)
                {
                    RemoverEquip(0);
                    PassarStatus(item, 0);
                    StatusPersonagem.idHead = item.MyItem.Id;
                }
                //Se item estiver nulo, Remove o deq
                else if (item == null)
                {
                    RemoverEquip(0);
                    StatusPersonagem.idHead = 0;
                }

                break;
            case SlotTag.Chest: //Type 1
                
                //Se item nao estiver nulo e o Slot ja tiver com algo equipado, Remove o deq
                if (item != null && equipmentSlots[1].MyItem != null)
                {
                    RemoverEquip(1);
                    PassarStatus(item, 1);
                    StatusPersonagem.idChest = item.MyItem.Id;
                }
                //Se item estiver nulo, Remove o deq
                else if (item == null)
                {
                    RemoverEquip(1);
                    StatusPersonagem.idChest = 0;
                }
                break;
            case SlotTag.Legs: //Type 2

                //Se item nao estiver nulo e o Slot ja tiver com algo equipado, Remove o deq
                if (item != null && equipmentSlots[2].MyItem != null)
                {
                    RemoverEquip(2);
                    PassarStatus(item, 2);
                    StatusPersonagem.idLeggs = item.MyItem.Id;
                }
                //Se item estiver nulo, Remove o deq
                else if (item == null)
                {
                    RemoverEquip(2);
                    StatusPersonagem.idLeggs = 0;
                }
                break;
            case SlotTag.Feet: //Type 3

                //Se item nao estiver nulo e o Slot ja tiver com algo equipado, Remove o deq
                if (item != null && equipmentSlots[3].MyItem != null)
                {
                    RemoverEquip(3);
                    PassarStatus(item, 3);
                    StatusPersonagem.idFeet = item.MyItem.Id;
                }
                //Se item estiver nulo, Remove o deq
                else if (item == null)
                {
                    RemoverEquip(3);
                    StatusPersonagem.idFeet = 0;
                }
                break;
            case SlotTag.Ring: //Type 4

                //Se item nao estiver nulo e o Slot ja tiver com algo equipado, Remove o deq
                if (item != null && equipmentSlots[4].MyItem != null)
                {
                    RemoverEquip(4);
                    PassarStatus(item, 4);
                    StatusPersonagem.idRing = item.MyItem.Id;
                }
                //Se item estiver nulo, Remove o deq
                else if (item == null)
                {
                    RemoverEquip(4);
                    StatusPersonagem.idRing = 0;
                }
                break;
            case SlotTag.Sword: //Type 5

                //Se item nao estiver nulo e o Slot ja tiver com algo equipado, Remove o deq
                if (item != null && equipmentSlots[5].MyItem != null)
                {
                    RemoverEquip(5);
                    PassarStatus(item, 5);
                    StatusPersonagem.idSword = item.MyItem.Id;
                }
                //Se item estiver nulo, Remove o deq
                else if (item == null)
                {
                    RemoverEquip(5);
                    StatusPersonagem.idSword = 0;
                }
                break;
        }
        // Runs after every change so slots whose stored id is 0 also have MyItem cleared.
        RemoveAll();              //Impede duplicar slots vazios no inventario
    }

    //Impede duplicar slots vazios no inventario
    private void RemoveAll()
    {
        // Id 0 stands for an empty slot, so no item can use Id 0 as equipment.
        if (StatusPersonagem.idHead == 0)
            equipmentSlots[0].MyItem = null;

        if (StatusPersonagem.idChest == 0)
            equipmentSlots[1].MyItem = null;

        if (StatusPersonagem.idLeggs == 0)
            equipmentSlots[2].MyItem = null;

        if (StatusPersonagem.idFeet == 0)
            equipmentSlots[3].MyItem = null;

        if (StatusPersonagem.idRing == 0)
            equipmentSlots[4].MyItem = null;

        if (StatusPersonagem.idSword == 0)
            equipmentSlots[5].MyItem = null;
    }

    //Altera o Status
    private void RemoverEquip(int indice)
    {
        //Passa por todos os efeitos do item
        for (int i = 0; i < equipmentSlots[indice].MyItem.MyItem.Efeitos.Count; i++)
        {
            // Bonuses are kept per equipment index in the Per arrays as whole hundredths; removal
            // subtracts this item's ValorEfeito from the value at its own index.
            switch (equipmentSlots[indice].MyItem.MyItem.Efeitos[i].ParamEfeito)
            {
                case Parametros.PlusFor:
                    float status;

                    //Pegando o atributo correspondente e passando de int para float, e removendo os 0
                    var dados = StatusPersonagem.PerForca[indice];
                    // Example: a stored value of 150 gives 1.5; subtracting a bonus of 50 gives
                    // 1.0, which is written back as 100.
                    status = dados / 100f;

                    //Passando o bonus de int para float e removendo os 0
                    var bonus = equipmentSlots[indice].MyItem.MyItem.Efeitos[i].ValorEfeito / 100f;

                    //Caso o valor seja 0
                    if (status == 0)
                        continue;

                    status -= bonus;

                    //Subtrai o bonus do valor adquirido
                    StatusPersonagem.PerForca[indice] = Mathf.RoundToInt(status * 100);

                    break;

                case Parametros.PlusDmg:
                    float status1;

                    //Pegando o atributo correspondente e passando de int para float, e removendo os 0
                    var dados1 = StatusPersonagem.PerDmg[indice];
                    status1 = dados1 / 100f;

                    //Passando o bonus de int para float e removendo os 0
                    var bonus1 = equipmentSlots[indice].MyItem.MyItem.Efeitos[i].ValorEfeito / 100f;

                    //Caso o valor seja 0
                    if (status1 == 0)
                        continue;

                    status1 -= bonus1;

                    //Subtrai o bonus do valor adquirido
                    StatusPersonagem.PerDmg[indice] = Mathf.RoundToInt(status1 * 100);

                    break;

                case Parametros.PlusDef:
                    float status2;

                    //Pegando o atributo correspondente e passando de int para float, e removendo os 0
                    var dados2 = StatusPersonagem.PerDefesa[indice];
                    status2 = dados2 / 100f;

                    //Passando o bonus de int para float e removendo os 0
                    var bonus2 = equipmentSlots[indice].MyItem.MyItem.Efeitos[i].ValorEfeito / 100f;

                    //Caso o valor seja 0
                    if (status2 == 0)
                        continue;

                    status2 -= bonus2;

                    //Subtrai o bonus do valor adquirido
                    StatusPersonagem.PerDefesa[indice] = Mathf.RoundToInt(status2 * 100);

                    break;

                case Parametros.PlusVel:
                    float status3;

                    //Pegando o atributo correspondente e passando de int para float, e removendo os 0
                    var dados3 = StatusPersonagem.PerVelocidade[indice];
                    status3 = dados3 / 100f;

                    //Passando o bonus de int para float e removendo os 0
                    var bonus3 = equipmentSlots[indice].MyItem.MyItem.Efeitos[i].ValorEfeito / 100f;

                    //Caso o valor seja 0
                    if (status3 != 0)
                    {
                        status3 -= bonus3;

                        //Subtrai o bonus do valor adquirido
                        StatusPersonagem.PerVelocidade[indice] = Mathf.RoundToInt(status3 * 100);
                    }

                    break;
            }
        }

        //Calcular status colocados
        StatusPersonagem.CalcularStatus();
        controleDescricao.AtualizaStatus();
    }

    //Altera o Status
    private void PassarStatus(InventoryItem item, int indice)
    {
        //Passa por todos os efeitos do item
        for (int i = 0; i < item.MyItem.Efeitos.Count; i++)
        {
            switch (item.MyItem.Efeitos[i].ParamEfeito)
            {
                case Parametros.PlusFor:
                    float status;

                    //Pegando o atributo correspondente e passando de int para float, e removendo os 0
                    var dados = StatusPersonagem.PerForca[indice];
                    status = dados / 100f;

                    //Passando o bonus de int para float e removendo os 0
                    var bonus = item.MyItem.Efeitos[i].ValorEfeito / 100f;

                    status += bonus;

                    //Soma o valor adquirido mais o bonus
                    StatusPersonagem.PerForca[indice] = Mathf.RoundToInt(status * 100);

                    break;

                case Parametros.PlusDmg:
                    float status1;

                    //Pegando o atributo correspondente e passando de int para float, e removendo os 0
                    var dados1 = StatusPersonagem.PerDmg[indice];
                    status1 = dados1 / 100f;

                    //Passando o bonus de int para float e removendo os 0
                    var bonus1 = item.MyItem.Efeitos[i].ValorEfeito / 100f;

                    status1 += bonus1;

                    //Soma o valor adquirido mais o bonus
                    StatusPersonagem.PerDmg[indice] = Mathf.RoundToInt(status1 * 100);

                    break;

                case Parametros.PlusDef:
                    float status2;

                    //Pegando o atributo correspondente e passando de int para float, e removendo os 0
                    var dados2 = StatusPersonagem.PerDefesa[indice];
                    status2 = dados2 / 100f;

                    //Passando o bonus de int para float e removendo os 0
                    var bonus2 = item.MyItem.Efeitos[i].ValorEfeito / 100f;

                    status2 += bonus2;

                    //Soma o valor adquirido mais o bonus
                    StatusPersonagem.PerDefesa[indice] = Mathf.RoundToInt(status2 * 100);

                    break;

                case Parametros.PlusVel:
                    float status3;

                    //Pegando o atributo correspondente e passando de int para float, e removendo os 0
                    var dados3 = StatusPersonagem.PerVelocidade[indice];
                    status3 = dados3 / 100f;

                    //Passando o bonus de int para float e removendo os 0
                    var bonus3 = item.MyItem.Efeitos[i].ValorEfeito / 100f;

                    status3 += bonus3;

                    //Soma o valor adquirido mais o bonus
                    StatusPersonagem.PerVelocidade[indice] = Mathf.RoundToInt(status3 * 100);

                    break;
            }
        }
        //Calcular status colocados
        StatusPersonagem.CalcularStatus();
        controleDescricao.AtualizaStatus();
    }

    //Retorna slot do inventario para desequipar
    public InventorySlot RetornoDesequip()
    {
        for (int i = 0; i < inventorySlots.Length; i++)     //Itera passando por todos os slots
        {
            if (inventorySlots[i].MyItem == null)
                return inventorySlots[i];
        }
        return null;
    }

    //Retorna o slot especial
    public InventorySlot RetornoEquip(SlotTag myTag)
    {
        switch (myTag)
        {
            case SlotTag.Head:      //Cabeça
                return equipmentSlots[0];

            case SlotTag.Chest:     //Corpo
                return equipmentSlots[1];

            case SlotTag.Legs:      //Perna
                return equipmentSlots[2];

            case SlotTag.Feet:      //Pé
                return equipmentSlots[3];

            case SlotTag.Ring:      //Anel
                return equipmentSlots[4];

            case SlotTag.Sword:      //Espada
                return equipmentSlots[5];

            default:
                return null;
        }
    }

    //Passa o item para Inventory aleatorio
    public void SpawnInventoryItem(Item item = null)
    {
        if (!PlayerController.MenuAberto)
            inv.SetActive(true);
        Item ItemEnviado = item;

        if (ItemEnviado == null)
            ItemEnviado = PickRandomItem();

        for (int i = 0; i < inventorySlots.Length; i++) //Itera passando por todos os slots
        {
            if (inventorySlots[i].MyItem != null)       //Caso tenha algo no Slot
            {
                // A matching stack below NumberStack takes one more unit; full or different stacks
                // are skipped, and the first empty slot found after them gets a new item.
                if (inventorySlots[i].MyItem.MyItem.Stack && inventorySlots[i].MyItem.MyItem.Id == ItemEnviado.Id && inventorySlots[i].MyItem.quant < ItemEnviado.NumberStack)
                {
                    inventorySlots[i].MyItem.quant++;
                    inventorySlots[i].MyItem.AtualizarQuant();
                    break;
                }
                continue;
            }

            if (inventorySlots[i].MyItem == null)       //Caso esteja vazio
            {
                InventoryItem newItem = Instantiate(itemPrefab, inventorySlots[i].transform);
                newItem.Initialize(ItemEnviado, inventorySlots[i]);
                break;
            }
        }
        if (!PlayerController.MenuAberto)
            inv.SetActive(false);
    }

    //Para itens aleatorios
    private Item PickRandomItem()
    {
        int randomNumber = UnityEngine.Random.Range(0, items.Length);
        return items[randomNumber];
    }

    //Verifica se o Inventario possui espaço
    public bool InvDisponivel(Item item, int quant)
    {   //For para cada slot
        for (int i = 0; i < inventorySlots.Length; i++)
        {
            if (inventorySlots[i].MyItem == null)
            {
                if (quant <= item.NumberStack)
                    return true;
                else
                    quant -= item.NumberStack;

            }
            else if(inventorySlots[i].MyItem.MyItem.Id == item.Id && item.Stack && inventorySlots[i].MyItem.quant < item.NumberStack)
            {   //Caso seja o mesmo item e não esteja cheio
                // Free space in a stack is NumberStack minus its current quant; if the remainder
                // fits strictly below the cap, the answer is yes.
                if (quant + inventorySlots[i].MyItem.quant < inventorySlots[i].MyItem.MyItem.NumberStack)
                    return true;
                else
                {   //Subtrair o espaço dos slots com itens já
                    int j = inventorySlots[i].MyItem.quant;
                    for (;j < inventorySlots[i].MyItem.MyItem.NumberStack;j++)
                    {
                        //Se ja ter espaço sobrando
                        if (quant == 0)
                            break;
                        quant--;
                    }

                    if (quant == 0)
                        return true;
                }

            }
        }
        return false;
    }

    //Lista todos os itens do Inventario para a venda
    public Item[] ListarItemVenda()
    {
        // The inventory object is switched on during the scan, presumably so the slots are active,
        // and switched off before returning.
        inv.SetActive(true);
        int i;
        int quant = 0;
        for (i = 0; i < inventorySlots.Length; i++)
        {
            //Caso ache item
            if (inventorySlots[i].MyItem != null)
                quant++;
        }
        //Cria a lista de itens com tamanho da quantidade
        Item[] _item = new Item[quant];
        int j = 0;
        for (i = 0; i < inventorySlots.Length; i++)
        {
            //Caso ache item
            if (inventorySlots[i].MyItem != null)
            {
                _item[j] = inventorySlots[i].MyItem.MyItem;
                j++;
            }
        }
        inv.SetActive(false);
        return _item;
    }

    //Vende o item
    public void VenderItem(int _id, int Quantidade)
    {
        for (int i = 0; i < inventorySlots.Length; i++)
        {
            if (inventorySlots[i].MyItem != null)
                if (inventorySlots[i].MyItem.MyItem.Id == _id)
                {
                    // The loop removes units until the count is met or the slot empties, then
                    // moves on to the next stack of the same id.
                    while (Quantidade > 0 && inventorySlots[i].MyItem != null)
                    {
                        inventorySlots[i].MyItem.DescartarItem();
                        Quantidade--;
                    }
                    if (Quantidade == 0)
                        return;
                }
        }
    }

    //Lista todos os itens de uso no inventario
    public InventoryItem[] ListarItemUso(bool Use)
    {
        inv.SetActive(true);
        int i;
        int quant = 0;
        for (i = 0; i < inventorySlots.Length; i++)
        {
            //Caso ache item
            if (inventorySlots[i].MyItem != null)
                if (inventorySlots[i].MyItem.MyItem.TipoDoItem2 == TipoItem.Buff || (inventorySlots[i].MyItem.MyItem.TipoDoItem == TipoItem.Buff && !Use))
                    quant++;
        }
        //Cria a lista de itens com tamanho da quantidade
        InventoryItem[] _item = new InventoryItem[quant];
        int j = 0;
        for (i = 0; i < inventorySlots.Length; i++)
        {
            //Caso ache item
            if (inventorySlots[i].MyItem != null)
            {
                if (inventorySlots[i].MyItem.MyItem.TipoDoItem2 == TipoItem.Buff || (inventorySlots[i].MyItem.MyItem.TipoDoItem == TipoItem.Buff && !Use))
                {
                    _item[j] = inventorySlots[i].MyItem;
                    j++;
                }
            }
        }
        inv.SetActive(false);
        return _item;
    }
}
