/*
 * One row of the battle item panel: it shows an item's sprite, localized name, count, first effect
 * value as a percentage and affected stats, and wires its button to Usar. Usar passes the item's
 * stats and its rounded-up effect value to BattleController.IncreaseStat. Only when that returns
 * true does it close the panel, consume the item and set UseBuffItem.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Localization.Settings;

public class ItemUseIndividua : MonoBehaviour
{
    public ItemUseController Controller;
    public InventoryItem MeuItem;

    [Header("Desc")]
    public Image Sprite;
    public TextMeshProUGUI NomeItem, QuantItem, AumentoString, StatsAfect;
    public Button UseButton;

    /// <summary>
    /// Initialize is called right after Instantiate, before Start runs, so Desc finds MeuItem and
    /// Controller already set.
    /// </summary>
    public void Start() {
        Desc();
    }

    public void Initialize(InventoryItem meuItem, ItemUseController controller)
    {
        MeuItem = meuItem;
        Controller = controller;
    }

    private void Desc() {
    
        Sprite.sprite = MeuItem.MyItem.sprite;
        NomeItem.text = 
            LocalizationSettings.StringDatabase.GetLocalizedString(
            "ItensName",
            MeuItem.MyItem.Id.ToString()
        );
        QuantItem.text = MeuItem.quant.ToString();
        AumentoString.text = MeuItem.MyItem.Efeitos[0].ValorEfeito.ToString() + "%";
        StatsAfect.text = MeuItem.MyItem.Param();
        // A fresh event replaces any listeners set on the prefab, so a click only calls Usar.
        UseButton.onClick = new UnityEngine.UI.Button.ButtonClickedEvent();
        UseButton.onClick.AddListener(() => 
        {
            Usar();
        });
    }

    public void Usar()
    {
        if(Controller.BattleController.IncreaseStat(MeuItem.MyItem.Stats(), Mathf.CeilToInt(MeuItem.MyItem.Efeitos[0].ValorEfeito)))
        {
            // Closing the panel destroys this row through OnDisable, but Unity defers Destroy to
            // the end of the frame, so the two lines after it still run.
            Controller.BattleController.FecharUseItem();
            MeuItem.DescartarItem();
            Controller.BattleController.UseBuffItem=true;
        }
        
    }
}
