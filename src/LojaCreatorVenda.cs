using UnityEngine;


/// <summary>
/// Creates a sell shop under this object and sets its price category.
/// </summary>
public class LojaCreatorVenda : MonoBehaviour
{
    public GameObject PrefabLoja;
    public MaterialVenda TipoLoja;

    public void CreateLoja()
    {

        /*Cria referente ao prefab da loja, caso se torne diferente de null, recebe a referencia do material_venda*/

        GameObject prefabToUse = Instantiate(PrefabLoja, transform);

        LojaVenderController script = prefabToUse.GetComponentInChildren<LojaVenderController>();
        if (script != null)
        {
            // TipoLoja must be set before Start, because VerPreco reads it when the rows are
            // built.
            script.TipoLoja = TipoLoja;
        }
    }
}
