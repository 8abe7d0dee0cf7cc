/*
 * Builds one row per usable inventory item each time the item panel opens, and destroys those rows
 * when it closes. The list comes from Inventory.Singleton, with BattleController.UseBuffItem
 * passed as its filter argument.
 */
using UnityEngine;

public class ItemUseController : MonoBehaviour
{
    public GameObject Prefab;
    public InventoryItem[] itens;
    public BattleController BattleController;
    ItemUseIndividua[] Controllers;

    private void OnEnable() {
        itens = new InventoryItem[0];
        itens = Inventory.Singleton.ListarItemUso(BattleController.UseBuffItem);
        Controllers = new ItemUseIndividua[itens.Length];

        for (int i = 0; i < itens.Length; i++)
        {
            ItemUseIndividua c = Instantiate(Prefab, transform).GetComponent<ItemUseIndividua>();
            c.Initialize(itens[i], this);
            Controllers[i] = c;
        }
    }

    private void OnDisable() {
        for (int i = 0; i < Controllers.Length; i++)
        {
            Destroy(Controllers[i].gameObject);
        }
    }
    
}
