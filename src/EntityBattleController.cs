/*
 * Binds one battle combatant's stats to its HUD. PassarEntity stores the stats, refills current HP
 * and MP and draws the name, level and bars. AtualizarHud later redraws only the HP part. A null
 * entity hides the object, and enemies skip the MP bar.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EntityBattleController : MonoBehaviour
{

    public EntityStats Stats;
    public bool Enemie;



    [Header("HUD")]
    public Image Sprite;
    public TextMeshProUGUI NameLabel;
    public TextMeshProUGUI HpLabel;
    public Slider HpBar;
    public TextMeshProUGUI MpLabel;
    public Slider MpBar;
    public TextMeshProUGUI NivelLabel;


public void PassarEntity(EntityStats entity)
{
    Stats = entity;

    if (Stats == null)
    {
        gameObject.SetActive(false);
        return;
    }
    

    Sprite.sprite = entity.Sprite;
    NameLabel.text = entity.Name + " Lvl:" + entity.Nivel.ToString();

    // These lines write into the passed stats object, so each combatant enters a battle at full HP
    // and MP.
    Stats.HpAtual = Stats.Hp;
    Stats.MpAtual = Stats.Mp;

    CalcularHP();

    if (!Enemie)
    {
        CalcularMp();
    }
}

public int RetornaSpeed()
{
    return Stats.Vel;
}

    void CalcularHP()
    {
        float MaxHp = Stats.Hp;

        float CurrentHp = Stats.HpAtual;

        // Example: 30 of 120 HP sets the bar to 0.25 and the label to 30/120.
        float LifePercentage = CurrentHp / MaxHp;

        HpLabel.text = CurrentHp.ToString() + '/' + MaxHp.ToString();

        HpBar.value = LifePercentage;
    } 

void CalcularMp()
    {
        float MaxMp = Stats.Mp;
        float CurrentMp = Stats.MpAtual / MaxMp;

        MpBar.value = CurrentMp;
        
    }

    public void AtualizarHud()
    {
        CalcularHP();
    }


}
