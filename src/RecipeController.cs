using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

/// <summary>
/// Drives one recipe row in the forge screen: shows the two ingredients, the result and its chance,
/// and crafts QuantidadeFeita times when the player confirms.
/// </summary>
public class RecipeController : MonoBehaviour
{
    public Recipes MeuRecipe;
    public ForjaController ForjaController;

    [Header("Quantidade")]
    public int QuantItem01Int;
    public int QuantItem02Int;
    public int QuantItemResultInt;
    public int QuantidadeFeita;

    [Header("Imagens")]
    public Image ImgItem01;
    public Image ImgItem02;
    public Image ImgItemResult;

    [Header("Textos")]
    public TextMeshProUGUI QuantItem01;
    public TextMeshProUGUI QuantItem02;
    public TextMeshProUGUI QuantItemResult;
    public TextMeshProUGUI QuantItemFeita;
    public TextMeshProUGUI Prob;

    [Header("Botão")]
    public Button BtnAumentar;
    public Button BtnDiminuir;
    
    // Start is called before the first frame update
    void Start()
    {
        //Transfere as informações para os elementos da tela
        ImgItem01.sprite = MeuRecipe.Item01.item.sprite;
        ImgItem02.sprite = MeuRecipe.Item02.item.sprite;
        ImgItemResult.sprite = MeuRecipe.ResultItem.sprite;
        Prob.text = MeuRecipe.prob.ToString() + "%";

        //Contagem atual do inventário e adicionar botões
        BuscarInventario();
        AddButtons();
    }

    private void AddButtons()
    {
        // Replacing the event drops any listeners set in the Inspector, so each button ends with
        // exactly one listener bound to this row.
        BtnAumentar.onClick = new Button.ButtonClickedEvent();
        BtnAumentar.onClick.AddListener(() => ForjaController.AumentarQuant(this));

        BtnDiminuir.onClick = new Button.ButtonClickedEvent();
        BtnDiminuir.onClick.AddListener(() => ForjaController.DiminuirQuant(this));

    }

    //Verificar a quantidade dos itens no inventário
    public void BuscarInventario()
    {
        // Before Inventory.Awake has run, Singleton is null and the labels keep their previous
        // text.
        if (Inventory.Singleton != null)
        {
            QuantItem01Int = Inventory.Singleton.ProcurarItens(MeuRecipe.Item01.item.Id);
            QuantItem02Int = Inventory.Singleton.ProcurarItens(MeuRecipe.Item02.item.Id);
            QuantItemResultInt = Inventory.Singleton.ProcurarItens(MeuRecipe.ResultItem.Id);

            QuantItem01.text = QuantItem01Int.ToString()  + "/" + MeuRecipe.Item01.quant.ToString();
            QuantItem02.text = QuantItem02Int.ToString()  + "/" + MeuRecipe.Item02.quant.ToString();
            QuantItemResult.text = QuantItemResultInt.ToString();
            QuantItemFeita.text = "+" + QuantidadeFeita.ToString();
        }
    }

    //Atualizar os textos da quantidade
    public void AtualizarTexto()
    {
        QuantItem01.text = QuantItem01Int.ToString() + "/" + MeuRecipe.Item01.quant.ToString();
        QuantItem02.text = QuantItem02Int.ToString() + "/" + MeuRecipe.Item02.quant.ToString();
        QuantItemFeita.text = "+" + QuantidadeFeita.ToString();
    }

    //Concluir
    public void ConcluirAumento()
    {
        // Each craft consumes the full ingredient amounts even when the roll fails, so ingredients
        // are spent on every attempt.
        if (QuantidadeFeita > 0)
            {
                for (int j = 0; j < QuantidadeFeita; j++)
                {
                    if (Inventory.Singleton != null)
                    {   //Gasta os itens
                        // Each call discards up to the given quantity of that id.
                        Inventory.Singleton.GastarItens(MeuRecipe.Item01.item.Id, MeuRecipe.Item01.quant);
                        Inventory.Singleton.GastarItens(MeuRecipe.Item02.item.Id, MeuRecipe.Item02.quant);

                        //Se True, ganha um item novo
                        if (CalcularProb())
                        {
                            QuantItemResultInt++;
                            Inventory.Singleton.SpawnInventoryItem(MeuRecipe.ResultItem);
                        }

                    }
                }
                // Reset after crafting so a second confirm does not repeat the batch.
                QuantidadeFeita = 0;
            }
    }

    bool CalcularProb()
    {   //Rolar o Dado
        // prob is a percentage compared against a roll from 1 to 100, so 75 succeeds on 75 rolls
        // of the 100.
        float prob = MeuRecipe.prob;
        // Random.Range with ints excludes the upper bound, so the roll runs from 1 to 100.
        int dado = Random.Range(1,101);

        if (prob >= dado)
            return true;

        Debug.Log(dado);
        return false;
    }

    /// <summary>
    /// Must be called before Start, which reads MeuRecipe and ForjaController immediately.
    /// </summary>
    public void Initialize(Recipes _recipe, ForjaController forjaController)
    {
        MeuRecipe = _recipe;
        this.ForjaController = forjaController;
    }
}
