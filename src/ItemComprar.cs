/*
 * Shop entry pairing an Item with a buying price of its own, kept apart from the Item's sale
 * prices.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Itens/ItemComprar")]
public class ItemComprar : ScriptableObject
{
    public Item Item;
    public int PrecoCompra;
}
