/*
 * Runs a purchase screen. On start it reads the player's gold, keeps only the first shop canvas
 * alive, and spawns one row controller for each entry in Itens, which ReceberItens fills. Rows
 * raise or lower a provisional balance, GoldAtual, as their quantities change. The Adicionar and
 * Diminiur buttons are rebound to whichever row was clicked last. FinalizarTodasCompras checks
 * every row for inventory room before spawning anything, then writes the provisional gold back to
 * the player.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;

public class LojaComprarController : MonoBehaviour
{
    /// <summary>
    /// Canvas of the first shop opened; while it is set, any later shop destroys its own canvas.
    /// </summary>
    static private GameObject instance;

    [Header("Atributos")]
    [SerializeField] public GameObject PrefabItem;
    [SerializeField] public ItemComprar[] Itens;

    [SerializeField] public ItemComprarController[] Controllers;
    

    [SerializeField] public TextMeshProUGUI GoldPlayerText;
    /// <summary>
    /// Provisional balance that starts equal to GoldTotal and reaches StatusPersonagem.Gold only
    /// when a purchase succeeds.
    /// </summary>
    [SerializeField] public int GoldAtual;
    [SerializeField] public int GoldTotal;




    [Header("Descricao")]
    [SerializeField] public GameObject PanelDesc;
    [SerializeField] public Image imagemDesc;
    [SerializeField] public TextMeshProUGUI DescNome;
    [SerializeField] public TextMeshProUGUI DescDesc;
    [SerializeField] public TextMeshProUGUI DescGold;
    [SerializeField] public TextMeshProUGUI DescQuant;

    [Header("Botao")]
    [SerializeField] public Button Adicionar;
    [SerializeField] public Button Diminiur;

    void Start()
    {
        /*Retorna os itens do Player*/
        GoldTotal = StatusPersonagem.Gold;
        GoldAtual = GoldTotal;
        GoldPlayerText.text = StatusPersonagem.Gold.ToString()+ "G";


        /*Caso a referencia da loja seja null, define instance e mostra o gameObject*/
        if (instance == null)
        {
            instance = GetComponentInParent<Canvas>().gameObject;
        }
        else
        {
            // Destroy takes effect at the end of the frame, so the rest of Start still runs for a
            // duplicate shop.
            Destroy(GetComponentInParent<Canvas>().gameObject);
        }

        PlayerController.LojaAtivo = true;

        /*Passa a referencia da quantidade de item */
        Controllers = new ItemComprarController[Itens.Length];
        for (int i = 0; i < Itens.Length; i++)
        {
            /*Cria e passa a referencia do Prefab para funçao de Inicializar no Comprar Controller*/
            GameObject prefabToUse = Instantiate(PrefabItem, transform);
            ItemComprarController prefabController = prefabToUse.GetComponent<ItemComprarController>();
            // Initialize runs before the row's own Start, which reads MeuItem and Controller.
            prefabController.Initialize(Itens[i], this);

            Controllers[i] = prefabController;
        }
    }

    public void PassarDescricao(ItemComprar item)
    {
        /* Passa a referencia dos itens para dentro do panel de descriçao*/
        
        PanelDesc.SetActive(true);

        imagemDesc.sprite = item.Item.sprite;
        DescNome.text = LocalizationSettings.StringDatabase.GetLocalizedString("ItensName", item.Item.Id.ToString());
        DescDesc.text = LocalizationSettings.StringDatabase.GetLocalizedString("Itens", item.Item.Id.ToString());
        DescGold.text = item.PrecoCompra.ToString() + "G";
        DescQuant.text = Inventory.Singleton.ProcurarItens(item.Item.Id).ToString();

        PassarGold();

        // Every row is tinted red here, then the clicked row turns itself blue after this returns,
        // so only the selection stands out.
        for(int i = 0; i < Controllers.Length; i++)
        {
            Controllers[i].gameObject.GetComponent<Image>().color = Color.red;
        }
        
    }

    


    public void PassarGold()
    {
        GoldPlayerText.text = GoldAtual.ToString() + "G";
    }

    public void AdicionarItem(ItemComprarController itemComprar)
    {
        /*Possibilita clicar nos botoes*/
        Adicionar.onClick = new Button.ButtonClickedEvent();
        Adicionar.onClick.AddListener(() => itemComprar.AumentarQuant());

        Diminiur.onClick = new Button.ButtonClickedEvent();
        Diminiur.onClick.AddListener(() => itemComprar.DiminuirQuant());
        
    }

    public void FinalizarTodasCompras()
    {
        /*Verifica todos os itens na loja, caso nao seja possivel a compra lança uma mensagem de nao disponivel realizar a compra*/
        bool possivel = true;
        // Stops at the first row without inventory room, leaving possivel false.
        for(int i = 0; i < Controllers.Length; i++)
        {
            possivel = Controllers[i].PossivelComprar();
            if(possivel== false)
            {
                break;
            }
        }

        if(possivel == true)
        {
            // Spawning starts only after every row passed the check, so a rejected purchase adds
            // nothing.
            for (int i = 0; i < Controllers.Length; i++)
            {
                Controllers[i].FinalizarCompra();
            }


            for (int i = 0; i < Controllers.Length; i++)
            {
                // Rows re-read their owned counts after spawning and show QuantMais, now reset to
                // 0.
                Controllers[i].AtualizarPosCompra();
            }

            // Gold was deducted on each quantity increase, so the balance is committed as is: 100
            // gold and two units at 30 leave GoldAtual at 40, which becomes the player's gold.
            StatusPersonagem.Gold = GoldAtual;
            PanelDesc.SetActive(false);

            Debug.Log("Compra Realizada com sucesso");
        }
        else
        {
            Debug.Log("Nao disponivel realizar a compra");
        }
        
        
    }

    public void ReceberItens(ItemComprar[] ItensC)
    {
        // A new array is built, but its elements are the same ItemComprar references.
        Itens = new ItemComprar[ItensC.Length];
        for (int i = 0; i < ItensC.Length; i++)
        {
            Itens[i] = ItensC[i];
        }

    }


}
