using UnityEngine;



/// <summary>
/// Creates a buy shop under this object and hands it this vendor's item list.
/// </summary>
public class LojaCompraCreater : MonoBehaviour
{
    public GameObject PrefabLoja;
    public ItemComprar[] Itens;

    public void CreateLoja()
    {
        /*Cria referente ao prefab da loja, caso se torne diferente de null, envia os itens que receberam para a loja*/

        GameObject prefabToUse = Instantiate(PrefabLoja, transform);

        LojaComprarController script = prefabToUse.GetComponentInChildren<LojaComprarController>();
        if (script != null)
        {
            // Itens must arrive before the controller's Start, which builds the rows from it;
            // Instantiate returns before Start runs.
            script.ReceberItens(Itens);
        }
    }
}
