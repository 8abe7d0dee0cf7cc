/*
 * Runs one forge window that builds a recipe row per recipe and lets the player raise or lower how
 * many of each result to craft. ForjaCreater hands in the recipes right after instantiation,
 * before Start runs, and Start then spawns the rows. Each row tracks its remaining ingredient
 * counts and a crafted count. Changing one row copies its counts to other rows that use the same
 * item Id. ConcluirForja commits all rows and then has them reread the inventory.
 */
using TMPro;
using UnityEngine;

public class ForjaController : MonoBehaviour
{
    /// <summary>
    /// Holds the Canvas of the first open forge. Once that Canvas is destroyed, Unity's null
    /// comparison treats this reference as null, so a new forge can take its place.
    /// </summary>
    private static GameObject instance;
    [Header("Recipes")]
    public GameObject PrefabRecipe;
    public Recipes[] Recipes; //Todos recipes que estão disponiveis em uma forja.
    public RecipeController[] Controllers;//Todos os Controllers que ficaram dentro dessa Forja.


    [Header("Textos")]
    public TextMeshProUGUI descNome;
    public TextMeshProUGUI descDesc;
    public TextMeshProUGUI descNumero;



    private void Start()
    {

        if(instance == null)
        {
            instance = GetComponentInParent<Canvas>().gameObject;
        }
        else
        {
            // Destroy takes effect at frame end, so the rest of Start still runs for a duplicate
            // forge.
            Destroy(GetComponentInParent<Canvas>().gameObject);
        }



        // While this flag is set, PlayerController stops movement and input. ForjaAdjust.Fechar
        // clears it.
        PlayerController.ForjaAtivo = true;
        Controllers = new RecipeController[Recipes.Length];
        for (int i = 0; i < Recipes.Length; i++)
        {
            RecipeController controller = Instantiate(PrefabRecipe, transform).GetComponent<RecipeController>();
            controller.Initialize(Recipes[i], this);
            Controllers[i] = controller;
        }
    }

/// <summary>
/// Serve para executar a craft do item e os controllers que precisam de alguma coisa para serem criados.
/// </summary>
    public void ConcluirForja()
    {

        // These are two separate passes, so every row finishes ConcluirAumento before any row
        // calls BuscarInventario.
        for (int i = 0; i < Controllers.Length; i++)
        {
            
            Controllers[i].ConcluirAumento();
        }

        for (int i = 0; i < Controllers.Length; i++)
        {
            Controllers[i].BuscarInventario();
        }

    }


    //aumenta a quantidade e atualiza os outros recipes da lista.
    public void AumentarQuant(RecipeController RecipeControll)
    {
        if( Inventory.Singleton != null)
        {
            // Example: a row holds 5 and 3, and the recipe needs 2 and 1. Successive calls give 3
            // and 2, then 1 and 1, with QuantidadeFeita at 1, then 2. A third call is refused
            // because 1 < 2.
            if(RecipeControll.QuantItem01Int >= RecipeControll.MeuRecipe.Item01.quant && RecipeControll.QuantItem02Int >= RecipeControll.MeuRecipe.Item02.quant)
            {
                RecipeControll.QuantItem01Int -= RecipeControll.MeuRecipe.Item01.quant;
                RecipeControll.QuantItem02Int -= RecipeControll.MeuRecipe.Item02.quant;
                RecipeControll.QuantidadeFeita += 1;
                RecipeControll.AtualizarTexto();
            }

        // This runs even when the increase was refused.
        AtualizarAllText(RecipeControll);


            
        }


    }
    
        public void DiminuirQuant(RecipeController RecipeControll)
    {
        if( Inventory.Singleton != null)
        {
            
           // This reverses AumentarQuant by refunding one recipe's ingredients, and it never takes
           // QuantidadeFeita below zero.
           if(RecipeControll.QuantidadeFeita > 0){
            
                RecipeControll.QuantItem01Int += RecipeControll.MeuRecipe.Item01.quant;
                RecipeControll.QuantItem02Int += RecipeControll.MeuRecipe.Item02.quant;
                RecipeControll.QuantidadeFeita -= 1;
                RecipeControll.AtualizarTexto();

            
            } 

            AtualizarAllText(RecipeControll);


        }
    }

    private void AtualizarAllText(RecipeController recipe)
    {
        for (int i = 0; i < Controllers.Length; i++)
        {
            if(recipe != Controllers[i])
            {
                // Ingredients are matched by item Id in either slot. Because of the else-if, when
                // the changed Item01 matches both slots of another row, only that row's first slot
                // is updated.
                if(recipe.MeuRecipe.Item01.item.Id == Controllers[i].MeuRecipe.Item01.item.Id)
                {
                    Controllers[i].QuantItem01Int = recipe.QuantItem01Int;
                }
                else if(recipe.MeuRecipe.Item01.item.Id == Controllers[i].MeuRecipe.Item02.item.Id)
                {
                    Controllers[i].QuantItem02Int = recipe.QuantItem01Int;
                }

                if(recipe.MeuRecipe.Item02.item.Id == Controllers[i].MeuRecipe.Item01.item.Id)
                {
                    Controllers[i].QuantItem01Int = recipe.QuantItem02Int;
                }
                else if(recipe.MeuRecipe.Item02.item.Id == Controllers[i].MeuRecipe.Item02.item.Id)
                {
                    Controllers[i].QuantItem02Int = recipe.QuantItem02Int;
                }

                Controllers[i].AtualizarTexto();
            }
        }
    }
    
/// <summary>
/// Esse metodo é para descrever o item e atualizar a quatidade na forja
/// </summary>
/// <param name="item"></param>
    public void AtualizarDesc(Item item)
    {
        // Both labels get the item Id as their localization entry key. The count comes from the
        // inventory, which must exist.
        descNome.GetComponent<UnityEngine.Localization.Components.LocalizeStringEvent>().StringReference.TableEntryReference = item.Id.ToString(); 
        descDesc.GetComponent<UnityEngine.Localization.Components.LocalizeStringEvent>().StringReference.TableEntryReference = item.Id.ToString(); 
        descNumero.text = Inventory.Singleton.ProcurarItens(item.Id).ToString();
    }
    


    public void ReceberRecipes(Recipes[] recipes)
    {
        Recipes = new Recipes[recipes.Length];
        for (int i = 0; i < recipes.Length; i++)
        {
            Recipes[i] = recipes[i];
        }
    }


}
