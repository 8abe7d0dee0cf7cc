using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Localization.Settings;

/// <summary>
/// One sell-shop row: QuantMenos is the amount marked to sell, and the preview gold is raised
/// straight away.
/// </summary>
public class ItemVenderController : MonoBehaviour, IPointerClickHandler
{
    /*A estrutura dos Controllers das Lojas ira ser semelhante, alterando alguns parametros*/


    [Header("Atributos")]
    [SerializeField] public Item MeuItem;
    [SerializeField] public int MeuPreco = 0;
    [SerializeField] public LojaVenderController Controller;


    [SerializeField] public int QuantMenos = 0;
    [SerializeField] public int QuantAtual = 0;



    [Header("Textos E Imagem")]
    [SerializeField] public Image Image;

    [SerializeField] public TextMeshProUGUI NomeItem;
    [SerializeField] public TextMeshProUGUI GoldLabel;
    [SerializeField] public TextMeshProUGUI QuantidadePossuida;
    [SerializeField] public TextMeshProUGUI QuantidadeAdicionada;


    // Start is called before the first frame update
    void Start()
    {
        VerPreco();
        AtualizarDesc();

        Image.sprite = MeuItem.sprite;
        NomeItem.text = LocalizationSettings.StringDatabase.GetLocalizedString("ItensName", MeuItem.Id.ToString());
    }

    /// <summary>
    /// Uses the price whose TipoVenda matches the shop type; with no match, or a matching price of
    /// 0, it uses the first price.
    /// </summary>
    public void VerPreco()
    {

        /*Percorre a quantidade de precos que o item interage e verifica referente a tipo venda para atribuir o preco ao escolhido*/
        for(int i = 0; i < MeuItem.Precos.Length; i++)
        {
            if(Controller.TipoLoja == MeuItem.Precos[i].TipoVenda)
            {
                MeuPreco = MeuItem.Precos[i].PrecoV;
            }
        }

        if(MeuPreco == 0)
        {
            // Precos must have at least one entry, or this index fails.
            MeuPreco = MeuItem.Precos[0].PrecoV;
        }
       

        GoldLabel.text = MeuPreco.ToString();
    }

    public void Initialize(Item meuitem, LojaVenderController Controll)
    {
        MeuItem = meuitem;
        Controller = Controll;

    }


    public void OnPointerClick(PointerEventData eventData)
    {
        /*Responsavel por colocar a descricao do item nos textos, alem de enviar para o controller o seu prefab,
         * alem de inicializar a func da quantidade possuida*/

        Controller.PassarDescricao(MeuItem, MeuPreco);
        Controller.AdicionarItem(this);
        gameObject.GetComponent<Image>().color = Color.blue;
    }

    private void AtualizarDesc()
    {

        AtualizarPosVenda();
        Controller.PassarGold();

    }

    public void AtualizarPosVenda()
    {

        QuantAtual = Inventory.Singleton.ProcurarItens(MeuItem.Id);
        QuantidadePossuida.text = (QuantAtual).ToString();
        QuantidadeAdicionada.text = (QuantMenos).ToString();

    }

    public void AumentarQuant()
    {
        // Cannot mark more units than the inventory holds.
        if(QuantAtual > QuantMenos)
        {
            Controller.GoldAtual += MeuPreco;
            QuantMenos++;
            AtualizarDesc();
        }
    }

    public void DiminuirQuant()
    {
        if(QuantMenos > 0)
        {
            Controller.GoldAtual -= MeuPreco;
            QuantMenos--;
            AtualizarDesc();
        }
    }
    
    /// <summary>
    /// Removes QuantMenos units by Id and resets the count; the gold is set by the controller.
    /// </summary>
    public void FinalizarVenda()
    {
        if (Inventory.Singleton)
        {
            Inventory.Singleton.VenderItem(MeuItem.Id, QuantMenos);
            QuantMenos = 0;
        }
    }
}
