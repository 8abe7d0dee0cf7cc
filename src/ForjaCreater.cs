/*
 * Instantiates the forge prefab under this object and hands it this component's recipe list before
 * the forge's Start runs.
 */
using UnityEngine;

public class ForjaCreater : MonoBehaviour
{
    public GameObject PrefabForja;
    public Recipes[] Recipes;

    public void CreateForja()
    {
        ForjaController Controller = Instantiate(PrefabForja, this.transform).GetComponentInChildren<ForjaController>();
        
        if(Controller != null)
       {
        Controller.ReceberRecipes(Recipes);
       }
    }



   
   
    
}
