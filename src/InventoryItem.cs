using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;


/// <summary>
/// Inventory item view: holds the Item data, its stack count and the slot it sits in, and wires the
/// shared action buttons to itself on right click.
/// </summary>
public class InventoryItem : MonoBehaviour, IPointerClickHandler, IDragHandler
{
    /// <summary>
    /// Integração com o inventário para os itens e slots
    /// </summary>

    public int quant = 1;
    public CanvasGroup CanvasGroup { get;  private set; }
    public Item MyItem { get; set; }

    private Image itemIcon;
    public Button botaoUsar, botaoDescartar, botaoDescartarTudo, botaoEquipar, botaoDesequipar;
    public TextMeshProUGUI quantLabel;

    public ControleDescricao controleDescricao;

    public InventorySlot ActiveSlot { get; set; }

    private void Awake()
    {
        // CanvasGroup and Image must be on this same GameObject; SetItem later reads CanvasGroup
        // to turn raycasts back on.
        CanvasGroup = GetComponent<CanvasGroup>();
        itemIcon = GetComponent<Image>();
        controleDescricao = FindAnyObjectByType<ControleDescricao>();
    }

    private void Start()
    {
        // Runs after Initialize or a stack merge may have already set quant, so the label shows
        // the final value.
        AtualizarQuant();
    }

    /// <summary>
    /// The slot and this item must point at each other; DescartarItem and DescartarTudo clear the
    /// slot through ActiveSlot.
    /// </summary>
    public void Initialize(Item item, InventorySlot parent)
    {
        /*
         Iniciar os Itens no slot e atribui o item como o item do slot, alem de pegar o icone do item
         */

        ActiveSlot = parent;
        ActiveSlot.MyItem = this;
        MyItem = item;
        itemIcon.sprite = item.sprite;
    }

    /// <summary>
    /// The count label is refreshed before the description so the panel reads the current quant.
    /// </summary>
    public void AtualizarDesc(InventoryItem item) 
    {        
        AtualizarQuant();
        controleDescricao.AtualizarDescricao(item);
    }


    /// <summary>
    /// The buttons are looked up by GameObject name, so renaming Usar, Descartar, DescartarTudo,
    /// Equipar or Desequipar in the scene breaks the lookup.
    /// </summary>
    private void AcharBotoes()
    {
        /*
         * Funçao que acha os botoes que estao ativos na scene.
         * Caso Seja equipamento ocasiona a ativaçao de botoes equip/desequip e desativa caso apenas necessite descartar
         */

        controleDescricao.AtivarBotoes(transform.position);
        // Only active buttons are returned, so AtivarBotoes has to run first or none would be
        // found.
        foreach (Button botao in GameObject.FindObjectsOfType<Button>())
        {
            switch (botao.name)
            {
                case "Usar":
                    botaoUsar = botao;
                    break;

                case "Descartar":
                    botaoDescartar = botao;
                    break;

                case "DescartarTudo":
                    botaoDescartarTudo = botao;
                    break;

                case "Equipar":
                    botaoEquipar = botao;
                    break;

                case "Desequipar":
                    botaoDesequipar = botao;
                    break; 
            }
        }
        if (MyItem.TipoDoItem == TipoItem.Uso)
        {
            // Only botaoUsar is null-checked, yet the other buttons are used too; all five are
            // assumed to be found together.
            if (botaoUsar != null)
            {
                botaoEquipar.gameObject.SetActive(false);
                botaoUsar.gameObject.SetActive(true);
                botaoDesequipar.gameObject.SetActive(false);

            }
        }
        else if (MyItem.TipoDoItem == TipoItem.Equip)
        {
            if (botaoUsar != null)
            {
                botaoUsar.gameObject.SetActive(false);
                botaoEquipar.gameObject.SetActive(true);
                botaoDesequipar.gameObject.SetActive(false);
            }
        }
        else
        {
            if (botaoUsar != null)
            {
                botaoUsar.gameObject.SetActive(false);
                botaoEquipar.gameObject.SetActive(false);
                botaoDesequipar.gameObject.SetActive(false);
            }
        }

        // An item in an equipment slot can only be unequipped, whatever its type.
        if (ActiveSlot.myTag != SlotTag.None)
        {
            botaoEquipar.gameObject.SetActive(false);
            botaoDesequipar.gameObject.SetActive(true);
        }


        /*Caso a quantidade seja maior que um, mostra o botao descartar tudo, pois existira stack */

        if(quant > 1)
        {
            botaoDescartarTudo.gameObject.SetActive(true);
        }
        else
        {
            botaoDescartarTudo.gameObject.SetActive(false);
        }
    }
    

    public void AtualizarQuant()
    {
        quantLabel.text = quant.ToString();    
    }


    public void OnDrag(PointerEventData eventData)
    {
        // Dragging picks the item up only when nothing is already carried, so a drag never
        // replaces the carried item.
        if (Inventory.carriedItem == null && eventData.button == PointerEventData.InputButton.Left)
        {
            Inventory.Singleton.SetCarriedItem(this);
            controleDescricao.DesativarBotoes();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        /* Caso seja clicado por botao esquerdo e possua carriedItem, este item passa a ser o item carregado. 
         * Caso o botao esquerdo seja clicado, desativa os botoes
         * Caso o botao direito seja clicado simboliza a escolha de botoes pois pelo codigo referenciado, mostra os botoes dispoinveis
         */

        if (Inventory.carriedItem && eventData.button == PointerEventData.InputButton.Left)
        {
            Inventory.Singleton.SetCarriedItem(this);
            
        }
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            controleDescricao.DesativarBotoes();

        }

        // The listeners are replaced rather than added to, because the buttons are shared by every
        // item and would otherwise act on items clicked earlier.
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            AcharBotoes();
            botaoUsar.onClick = new Button.ButtonClickedEvent();
            botaoUsar.onClick.AddListener(() => UsarItem());

            botaoDescartarTudo.onClick = new Button.ButtonClickedEvent();
            botaoDescartarTudo.onClick.AddListener(() => DescartarTudo());

            botaoDescartar.onClick = new Button.ButtonClickedEvent();
            botaoDescartar.onClick.AddListener(() => DescartarItem());

            botaoEquipar.onClick = new Button.ButtonClickedEvent();
            botaoEquipar.onClick.AddListener(() => EquiparItem());

            botaoDesequipar.onClick = new Button.ButtonClickedEvent();
            botaoDesequipar.onClick.AddListener(() => DesequiparItem());
        }       

        AtualizarDesc(this);
    }

    /// <summary>
    /// Applies each effect and spends one unit if at least one effect changed a stat; a potion used
    /// at full HP and MP is kept.
    /// </summary>
    public void UsarItem()
    {
        bool itemUsado = false;
        for(int i = 0; i < MyItem.Efeitos.Count; i++)
        {
            Item.EfeitosItem efeito = MyItem.Efeitos[i];

            switch (efeito.ParamEfeito)
            {
                case Parametros.RecuHp:

                    /*Recupera o valor de vida com base no hp do personagem*/

                    float vidaMax = StatusPersonagem.Hp;
                    float vidaAtual = StatusPersonagem.HpAtual;
                    // ValorEfeito is a percentage of max: with Hp 200 and ValorEfeito 25, 50 HP is
                    // restored, capped at 200.
                    float percentAumentoVida = efeito.ValorEfeito / 100f;

                    if (vidaMax != vidaAtual)
                    {
                        vidaAtual += vidaMax * percentAumentoVida;
                        if (vidaAtual > vidaMax)
                        {
                            vidaAtual = vidaMax;
                        }
                        // The float result is rounded, so 37.5 becomes 38 (RoundToInt rounds
                        // halves to even).
                        StatusPersonagem.HpAtual = Mathf.RoundToInt(vidaAtual);
                        controleDescricao.AtualizaStatus();
                        
                        itemUsado = true;
                    }

                    break;
                case Parametros.RecuMp:

                    /*Recupera o valor de Mana com base no Mp do Personagem*/

                    float manaMax = StatusPersonagem.Mp;
                    float manaAtual = StatusPersonagem.MpAtual;
                    float percentAumentoMana = efeito.ValorEfeito / 100f;

                    if(manaMax != manaAtual)
                    {
                        manaAtual += manaMax * percentAumentoMana;
                        if (manaAtual > manaMax)
                        {
                            manaAtual = manaMax;
                            
                        }
                        
                        StatusPersonagem.MpAtual = Mathf.RoundToInt(manaAtual);
                        controleDescricao.AtualizaStatus();
                            
                        itemUsado = true;
                    }

                    break;

                default:
                    break;
            }
        }

        if (itemUsado == true)
        {
            Debug.Log("ITEM USADO");
            // Spends one unit of the stack, and the item is destroyed when that was the last one.
            DescartarItem();
        }
    }

    /// <summary>
    /// Drops the whole stack without unequipping first, unlike DescartarItem.
    /// </summary>
    public void DescartarTudo()
    {
        ActiveSlot.MyItem = null;
        controleDescricao.DesativarBotoes();
        Destroy(gameObject);
    }

    public void DescartarItem()
    {
        /*Caso o item seja descartado, a quantidade de item diminui em 1. Se a quantidade for maior que 0, atualiza a
         * descricao do item
         * Caso a quantidade seja menor ou igual a 0, verifica se o item e equipavel, se for retornar chama a funçao de desequipar item
         * Caso nao seja, so destroi o objeto
         */

        quant -= 1;

        if(quant > 0)
        {
            AtualizarDesc(this);
        }

        if(quant <= 0)
        {

            // An equipped item is unequipped first so the equipment state is cleared before the
            // object is destroyed.
            if(ActiveSlot.myTag != SlotTag.None)
            {
                DesequiparItem();
            }

            DescartarTudo();
            
        }      
    }

    /// <summary>
    /// Fills the equipment slot for MyItem.itemTag, unequipping whatever item is already there
    /// first.
    /// </summary>
    public void EquiparItem()
    {
        /* Atribui o slot equipavel ao objeto comprar
         * Caso o slot seja diferente de nulll setar o objeto para que possa ser carregado
         * Atualiza o slot atribuindo o objeto como o carrying item
         * Desativa os botoes
         */
        InventorySlot itemSlot = Inventory.Singleton.RetornoEquip(MyItem.itemTag);
        
        if(itemSlot != null)
        {
            if(itemSlot.MyItem != null)
            {
                itemSlot.MyItem.DesequiparItem();
            }
            
            // SetItem takes its item from carriedItem and clears it, so this item is made the
            // carried one just before the call.
            Inventory.Singleton.SetCarriedItem(this);
            itemSlot.SetItem(Inventory.carriedItem);
           
            controleDescricao.DesativarBotoes();            
        }

    }

    /// <summary>
    /// Moves this item back to the slot RetornoDesequip returns; if that is null, for example with
    /// no free slot, the item stays equipped.
    /// </summary>
    public void DesequiparItem()
    {
        /*Atribui slot desequipavel
         * Caso diferente de nulo, chama metodo e desativa botoes
         */
        InventorySlot itemSlot = Inventory.Singleton.RetornoDesequip();
        
        if(itemSlot != null)
        {
            
            Inventory.Singleton.SetCarriedItem(this);
            itemSlot.SetItem(Inventory.carriedItem);

            controleDescricao.DesativarBotoes();
        }
            
    }
}
