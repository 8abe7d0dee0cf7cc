/*
 * Fills the inventory's item description panel and places its action buttons, and shows the
 * character's status values read from the static StatusPersonagem fields. Status labels refresh on
 * Start, on every enable, and whenever another script calls AtualizaStatus, as Inventory does
 * after changing equipment. AtualizarDescricao fills the panel and stores the selected item.
 * Update hides the panel and buttons on any frame where no item is stored.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Localization.Components;
using UnityEngine.Localization.Tables;

public class ControleDescricao : MonoBehaviour
{
    public GameObject panelDesc;
    public GameObject panelStatus;
    public TextMeshProUGUI labelNome;
    public TextMeshProUGUI labelDescricao;
    public Image ImagemObject;
    public TextMeshProUGUI labelQuantidade;

    /// <summary>
    /// The selected item; null means nothing is selected, and Update checks it every frame.
    /// </summary>
    public InventoryItem MyItem;

    public GameObject buttons;

    public Button botaoUsar;
    public Button botaoEquipar;
    public Button botaoDescartar;
    public Button botaoDescartarTudo;
    public Button botaoDesequipar;

    [Header("Status")]
    public TextMeshProUGUI vlHp;
    public TextMeshProUGUI vlMp;
    public TextMeshProUGUI vlFor;
    public TextMeshProUGUI vlDmg;
    public TextMeshProUGUI vlDef;
    public TextMeshProUGUI vlVel;

    private void Start()
    {
        AtualizaStatus();
    }

    private void OnEnable()     //Toda vez que abrir o menu
    {
        AtualizaStatus();
    }

    public void AtualizaStatus()
    {
        // HP and MP read as current over maximum, for example 30 and 50 give "30/50".
        vlHp.text = StatusPersonagem.HpAtual.ToString() + "/" + StatusPersonagem.Hp.ToString();
        vlMp.text = StatusPersonagem.MpAtual.ToString() + "/" + StatusPersonagem.Mp.ToString();
        vlFor.text = StatusPersonagem.ForcaFinal.ToString();
        vlDmg.text = StatusPersonagem.DmgFinal.ToString();
        vlDef.text = StatusPersonagem.DefesaFinal.ToString();
        vlVel.text = StatusPersonagem.VelocidadeFinal.ToString();
    }

    private void Update()
    {
        //Descriçao e Botões desativados
        if (MyItem == null)
        {
            panelDesc.SetActive(false);
            buttons.SetActive(false);
        }
    }

    //Para atualizar com as informaçoes do item atual
    public void AtualizarDescricao(InventoryItem item)
    {
        panelDesc.SetActive(true);

        // The name and description labels both use the item Id as their localization table key,
        // for example Id 7 gives key "7".
        labelNome.GetComponent<LocalizeStringEvent>().StringReference.TableEntryReference = item.MyItem.Id.ToString();
        labelDescricao.GetComponent<LocalizeStringEvent>().StringReference.TableEntryReference = item.MyItem.Id.ToString();

        ImagemObject.sprite = item.MyItem.sprite;
        labelQuantidade.text = item.quant.ToString();

        // Stored last, so the next Update finds an item and leaves the panel shown.
        MyItem = item;
    }

    //Botões referente ao tipo do item
    public void AtivarBotoes(Vector2 posicao)
    {
        buttons.SetActive(true);

        // Puts the button group 180 units to the right of the given point, so (400, 300) becomes
        // (580, 300).
        buttons.transform.position = new Vector2(posicao.x + 180, posicao.y);

        botaoEquipar.gameObject.SetActive(true);
        botaoUsar.gameObject.SetActive(true);
        botaoDescartar.gameObject.SetActive(true);
        botaoDescartarTudo.gameObject.SetActive(true);
        botaoDesequipar.gameObject.SetActive(true);
    }

    //Desativa caso vazio
    public void DesativarBotoes()
    {
        botaoUsar.gameObject.SetActive(true);
        botaoDescartar.gameObject.SetActive(true);
        botaoDescartarTudo.gameObject.SetActive(true);
        botaoEquipar.gameObject.SetActive(true);
        botaoDesequipar.gameObject.SetActive(true);

        buttons.SetActive(false);
    }

}
