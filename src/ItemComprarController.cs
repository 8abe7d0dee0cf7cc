using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Localization.Settings;


/// <summary>
/// One buy-shop row: QuantMais is the amount added to the cart, and its price is taken from the
/// shop's GoldAtual preview straight away.
/// </summary>
public class ItemComprarController : MonoBehaviour, IPointerClickHandler
{
    /*A estrutura dos Controllers das Lojas ira ser semelhante, alterando alguns parametros*/


    [Header("Atributos")]
    [SerializeField] public ItemComprar MeuItem;
    [SerializeField] public LojaComprarController Controller;
    
    
    [SerializeField] public int QuantMais = 0;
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
        AtualizarDesc();
        
        Image.sprite = MeuItem.Item.sprite;
        // The name is looked up in the ItensName table using the item Id as the key.
        NomeItem.text = LocalizationSettings.StringDatabase.GetLocalizedString("ItensName", MeuItem.Item.Id.ToString());
        GoldLabel.text =  MeuItem.PrecoCompra.ToString() + "G";
        

    }

    public void Initialize(ItemComprar meuitem, LojaComprarController Controll)
    {
        MeuItem = meuitem;
        Controller = Controll;

    }


    public void OnPointerClick(PointerEventData eventData)
    {
        /*Responsavel por colocar a descricao do item nos textos, alem de enviar para o controller o seu prefab,
         * alem de inicializar a func da quantidade possuida*/

        Controller.PassarDescricao(MeuItem);
        Controller.AdicionarItem(this);
        gameObject.GetComponent<Image>().color = Color.blue;
    }

    private void AtualizarDesc()
    {
        AtualizarPosCompra();
        Controller.PassarGold();

    }

    public void AtualizarPosCompra()
    {
        // QuantAtual counts units already in the inventory, not the cart.
        QuantAtual = Inventory.Singleton.ProcurarItens(MeuItem.Item.Id);
        QuantidadePossuida.text = (QuantAtual).ToString();
        QuantidadeAdicionada.text = QuantMais.ToString();

    }
    /// <summary>
    /// The cart grows only while the previewed gold covers another unit; the real gold changes only
    /// at checkout.
    /// </summary>
    public void AumentarQuant()
    {
        /*Caso a variavel de Gold seja maior que o preco do item, ocasiona o aumento, decrescimo dos gold, para que possa o player
         * comprar quantos itens for possivel*/

        if (Controller.GoldAtual >= MeuItem.PrecoCompra)
        {
            Controller.GoldAtual -= MeuItem.PrecoCompra;
            QuantMais++;
            AtualizarDesc();
        }
    }

    public void DiminuirQuant()
    {
        if (QuantMais > 0)
        {
            Controller.GoldAtual += MeuItem.PrecoCompra;
            QuantMais--;
            AtualizarDesc();
        }
    }

    /// <summary>
    /// Spawns one inventory item per unit bought; the controller checks space beforehand.
    /// </summary>
    public void FinalizarCompra()
    {
        if (QuantMais > 0)
        {
            for (int i = 0; i < QuantMais; i++)
            {
                if (Inventory.Singleton != null)
                {
                    Inventory.Singleton.SpawnInventoryItem(MeuItem.Item);
                }
                
            }
            QuantMais = 0;
        }
    }

    public bool PossivelComprar()
    {

        /*caso a condiçao nao seja verdadeira, passa o bool falso e nao finaliza a compra*/

        if(!Inventory.Singleton.InvDisponivel(MeuItem.Item, QuantMais))
        {
            return false;
        }
        else
        {
            return true;
        }
    }

}
