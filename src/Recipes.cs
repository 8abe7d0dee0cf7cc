/*
 * Crafting recipe asset with two ingredient entries, each an Item and a quantity, plus a result
 * Item and an integer prob.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Itens/Recipes")]
public class Recipes : ScriptableObject {
    
    [System.Serializable]
    public class RecipeItemModel
    {
        public Item item;
        public int quant;
    }
    
    [Header("Itens")]
    public RecipeItemModel Item01;
    public RecipeItemModel Item02;
    
    [Header("Resultado")]
    public int prob;
    public Item ResultItem;
    
}
