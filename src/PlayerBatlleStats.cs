/*
 * Copies the persistent character data from StatusPersonagem into the battle Entity each time the
 * object is enabled, then draws the name, level, HP and MP bars. BattleController changes Entity
 * during the fight and calls AtualizarHud to redraw. The labels show current over maximum, and the
 * sliders take the ratio of the two.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PlayerBatlleStats : MonoBehaviour
{
    public EntityStats Entity;

    [SerializeField] int NElementos;
    [SerializeField] int Elemento;
    [SerializeField] int Elemento2;

    public Image Sprite;
    public TextMeshProUGUI NameLabel, HpLabel;
    public Slider HpBar;
    public TextMeshProUGUI MpLabel;
    public Slider MpBar;
    public TextMeshProUGUI NivelLabel;

    
    /// <summary>
    /// Start repeats the OnEnable copy, so on the first activation the values are loaded twice.
    /// </summary>
    void Start()
    {
        OnEnable();
        
    }
    
    void OnEnable()
    {
        
        // Entity is rebuilt from StatusPersonagem here, so Str, Dmg, Def and Vel boosts from items
        // in an earlier battle are overwritten on re-enable.
        Entity.Hp = StatusPersonagem.Hp;
        Entity.Mp = StatusPersonagem.Mp;
        Entity.Str = StatusPersonagem.ForcaFinal;
        Entity.Dmg = StatusPersonagem.DmgFinal;
        Entity.Def = StatusPersonagem.DefesaFinal;
        Entity.Vel = StatusPersonagem.VelocidadeFinal;


        Entity.NElementos = StatusPersonagem.NElementos;
        Entity.Elemento = StatusPersonagem.Elemento;
        Entity.Elemento2 = StatusPersonagem.Elemento2;
        Entity.Sprite = StatusPersonagem.SpriteAtual;
        Entity.Name = StatusPersonagem.nome;
        NameLabel.text = StatusPersonagem.nome;
        Entity.Nivel = StatusPersonagem.Nivel ;
        Entity.HpAtual =  StatusPersonagem.HpAtual;
        Entity.MpAtual =  StatusPersonagem.MpAtual;
        NivelLabel.text = "Lvl:"+Entity.Nivel.ToString();
        CalcularHP();
        CalcularMp();
    }
    public int RetornaSpeed()
    {
        return Entity.Vel;
    }

    public void AtualizarHud()
    {
        CalcularHP();
        CalcularMp();
    }
    
    private void CalcularHP() {
        float Total = Entity.Hp;
        float HpAtual = Entity.HpAtual;
        // The slider value is the fraction of the maximum: HpAtual 30 of Hp 120 gives 0.25, a
        // quarter-filled bar.
        float calculo = HpAtual / Total;
        HpLabel.text = HpAtual.ToString()+"/"+Total.ToString();
        HpBar.value = calculo;
    }

    private void CalcularMp() {
        float Total = Entity.Mp;
        float MpAtual = Entity.MpAtual;
        float calculo = MpAtual / Total;
        MpLabel.text = MpAtual.ToString()+"/"+Total.ToString();
        MpBar.value = calculo;
    }

}
