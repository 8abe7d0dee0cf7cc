using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;



/// <summary>
/// Sell shop: the rows are the sellable items in the inventory with duplicates removed, rebuilt
/// after each sale.
/// </summary>
public class LojaVenderController : MonoBehaviour
{
    static private GameObject instance;

    public GameObject PrefabItem;
    public Item[] Itens;

    public ItemVenderController[] Controllers;

    public TextMeshProUGUI GoldPlayerText;
    public int GoldAtual;
    public int GoldTotal;

    public MaterialVenda TipoLoja;

    [Header("Botao")]
    [SerializeField] public Button Adicionar;
    [SerializeField] public Button Diminiur;

    [Header("Descricao")]
    [SerializeField] public GameObject PanelDesc;
    [SerializeField] public Image imagemDesc;
    [SerializeField] public TextMeshProUGUI DescNome;
    [SerializeField] public TextMeshProUGUI DescDesc;
    [SerializeField] public TextMeshProUGUI DescGold;
    [SerializeField] public TextMeshProUGUI DescQuant;

    private void Start()
    {
        /*Retorna os itens do Player*/
        GoldTotal = StatusPersonagem.Gold;
        GoldAtual = GoldTotal;
        GoldPlayerText.text = StatusPersonagem.Gold.ToString() + "G";

        /*Caso a referencia da loja seja null, define instance e mostra o gameObject*/
        if (instance == null)
        {
            instance = GetComponentInParent<Canvas>().gameObject;
        }
        else
        {
            Destroy(GetComponentInParent<Canvas>().gameObject);
        }

        PlayerController.LojaAtivo = true;

        PassarItens();
    }

    private void PassarItens()
    {
        /* Funçao que cria a loja */

        ChecarInv();

        Controllers = new ItemVenderController[Itens.Length];
        for (int i = 0; i < Itens.Length; i++)
        {
            /*Cria e passa a referencia do Prefab para funçao de Inicializar no Comprar Controller*/
            GameObject prefabToUse = Instantiate(PrefabItem, transform);
            ItemVenderController prefabController = prefabToUse.GetComponent<ItemVenderController>();
            prefabController.Initialize(Itens[i], this);

            Controllers[i] = prefabController;
        }
    }

    /// <summary>
    /// Fills Itens with each distinct sellable item, keeping its first appearance.
    /// </summary>
    public void ChecarInv()
    {

        /*Funçao que busca no invatario todos os itens vendaveis para serem posteriormente passados como
         * prefab no invatario, e caso ja esteja no invatario nao ira ser passado a tentativa de venda novamente
         */

        Item[] itensInst = Inventory.Singleton.ListarItemVenda();

        Item[] ItensCheck = new Item[itensInst.Length];

        for(int i = 0; i < itensInst.Length; i++)
        {
            ItensCheck[i] = itensInst[i];
            for(int j = 0; j < ItensCheck.Length; j++)
            {
                // Item references are compared, so two copies of one asset count as one entry.
                if(i != j && ItensCheck[i] != null && ItensCheck[i] == ItensCheck[j])
                {
                    ItensCheck[i] = null;
                    break;
                }
            }
        }

        List<Item> ItensFinais = new List<Item>(ItensCheck);
        ItensFinais.RemoveAll(item => item == null);

        Itens = ItensFinais.ToArray();
    }

    public void AdicionarItem(ItemVenderController itemVender)
    {
        Adicionar.onClick = new Button.ButtonClickedEvent();
        Adicionar.onClick.AddListener(() => itemVender.AumentarQuant());

        Diminiur.onClick = new Button.ButtonClickedEvent();
        Diminiur.onClick.AddListener(() => itemVender.DiminuirQuant());

    }

    /// <summary>
    /// Sells first, then destroys the rows, then rebuilds them from what is left, so items sold out
    /// drop off the list.
    /// </summary>
    public void FinalizarTodasAsVendas()
    {
        //descarta todos os items selecionados para a venda e passa quantidade de gold referente as vendas
        for (int i = 0; i < Controllers.Length; i++)
        {
            Controllers[i].FinalizarVenda();
        }

        for(int i = 0; i < Controllers.Length; i++)
        {
            Destroy(Controllers[i].gameObject);
        }

        // Commits the gold from the sale preview.
        StatusPersonagem.Gold = GoldAtual;
        PanelDesc.SetActive(false);
        PassarItens();
    }

    public void PassarDescricao(Item item, int preco)
    {
        /* Passa a referencia dos itens para dentro do panel de descriçao*/

        PanelDesc.SetActive(true);

        imagemDesc.sprite = item.sprite;
        DescNome.text = LocalizationSettings.StringDatabase.GetLocalizedString("ItensName", item.Id.ToString());
        DescDesc.text = LocalizationSettings.StringDatabase.GetLocalizedString("Itens", item.Id.ToString());
        DescGold.text = preco.ToString();
        DescQuant.text = Inventory.Singleton.ProcurarItens(item.Id).ToString();

        PassarGold();

        for (int i = 0; i < Controllers.Length; i++)
        {
            Controllers[i].gameObject.GetComponent<Image>().color = Color.red;
        }
    }

    public void PassarGold()
    {
        GoldPlayerText.text = GoldAtual.ToString() + "G";
    }

}
