/*
 * Runs a one-on-one battle between the player and the first free enemy slot, driven by UI button
 * callbacks. StartBattle sets the static PlayerController.ActiveBattle flag, shows the battle
 * object and binds the enemy to a controller whose Stats is empty. Update then checks each frame
 * whether either side has reached zero HP and redraws both HUDs. Attacks, item use and fleeing all
 * read and change the shared Entity objects directly. Fleeing empties every enemy slot and writes
 * the player's HP and MP back to StatusPersonagem, so the next battle finds free slots.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleController : MonoBehaviour
{
    [SerializeField] private GameObject Battle;
    public EntityBattleController[] EnemieControllers;
    /// <summary>
    /// Percentage bonuses keyed by stat name: IncreaseStat fills them and UpdateStats applies and
    /// zeroes them. Only the six keys set in Start exist, so any other name throws
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<string,int> statBonuses;

    public PlayerBatlleStats Player;
    /// <summary>
    /// Enemie1 is the enemy that all battle logic reads; PassarEntity sets it and DesabilitarBattle
    /// clears it.
    /// </summary>
    EntityBattleController Enemie1;
    EntityBattleController Enemie2;
    EntityBattleController Enemie3;
    public bool UseBuffItem;

    [Header("HUD")]
    public GameObject StatsPanel;
    public GameObject InvPanel,VictoryPanel,DefeatPanel;

    void Start()
    {
        statBonuses = new Dictionary<string, int>
        {
            {"Hp",0},
            {"Mp",0},
            {"Str",0},
            {"Dmg",0},
            {"Def",0},
            {"Vel",0}
        };
    }

    // Update is called once per frame
    void Update()
    {
        if(Player!=null && Enemie1!=null)
        {
            if(Player.RetornaSpeed()>Enemie1.RetornaSpeed())
            {
                Debug.Log("Hud Atualizada");
            }
            // Victory is checked before defeat, so if both sides are at zero HP the victory panel
            // is shown. The check runs every frame, so the panel is activated again on each frame
            // while the condition holds.
            if(Enemie1.Stats.HpAtual<=0)
            {
                VictoryPanel.SetActive(true);
                PlayerController.ActiveBattle=false;
            } 
            else if(Player.Entity.HpAtual<=0)
            {
                DefeatPanel.SetActive(true);
                PlayerController.ActiveBattle=false;
            }
            Player.AtualizarHud();
            Enemie1.AtualizarHud();
        }
    }

    public void StartBattle(EntityStats Enemie)
    {
        PlayerController.ActiveBattle=true;
        Battle.SetActive(true);
        PassarEntity(Enemie);
    }

    /// <summary>
    /// Binds the entity to the first controller whose Stats is null. If Entity.Enemie is false or
    /// every slot is taken, nothing is bound and Enemie1 keeps its previous value.
    /// </summary>
    private void PassarEntity(EntityStats Entity)
    {
        if(Entity.Enemie)
        {
            for (int i = 0; i < EnemieControllers.Length; i++)
            {
                if(EnemieControllers[i].Stats==null)
                {
                    EnemieControllers[i].PassarEntity(Entity);
                    Enemie1 =  EnemieControllers[i];
                    return;
                }
            }
        }
    }

    public void AtkNormal()
    {
        if(Enemie1.Stats.HpAtual>0)
        {
            
            float ataque = Player.Entity.Str*0;
            float dano = ataque - Enemie1.Stats.Def;
            // Damage is ataque minus the target's Def, and any result of zero or less becomes a
            // flat 10. For example, ataque 0 against Def 5 gives -5, so 10 HP is taken.
            if(dano <=0 )
                dano = 10;
            Enemie1.Stats.HpAtual -=Mathf.CeilToInt(dano) ;
            
        }

        if(Player.Entity.HpAtual>0 && Enemie1.Stats.HpAtual>0)
        {
            float ataque = Enemie1.Stats.Str*0;
            float dano = ataque - Player.Entity.Def;
            if(dano <=0 )
                dano = 10;
            Player.Entity.HpAtual -=Mathf.CeilToInt(dano) ;
        }
    }

    /// <summary>
    /// Adds amount to each named stat's bonus and applies it at once through UpdateStats. The
    /// return value comes from the last Hp or Mp entry, checked before the bonus is applied: false
    /// means that bar was already full, and the item caller then keeps the item. A list with
    /// neither Hp nor Mp always returns true.
    /// </summary>
    public bool IncreaseStat(string[] stat,int amount)
    {
        bool NaoCheio=true;
            for (int i = 0; i < stat.Length; i++)
            {
                if(stat[i]=="Hp")
                {
                    if(Player.Entity.HpAtual == Player.Entity.Hp)
                    {
                        NaoCheio=false;
                    }
                    else
                        NaoCheio=true;
                }
                if(stat[i]=="Mp")
                {
                    if(Player.Entity.MpAtual == Player.Entity.Mp)
                    {
                        NaoCheio=false;
                    }
                    else
                        NaoCheio=true;
                }

                statBonuses[stat[i]]+=amount;
                UpdateStats();
            }
            return NaoCheio;
    }

    /// <summary>
    /// Turns the pending percentages into new values, then clears them, so each bonus is applied
    /// only once. HP scales the current value: HpAtual 50 with +20 gives 60. MP adds a share of the
    /// maximum to the current value: Mp 40, MpAtual 10 and +25 give 20. Both are then capped at
    /// their maximum. Str, Dmg, Def and Vel are multiplied in place and rounded up, so a boost
    /// stays on the Entity.
    /// </summary>
    void UpdateStats()
    {
        float hpBase = Player.Entity.HpAtual;
        float mpBase = Player.Entity.Mp;
        float strBase = Player.Entity.Str;
        float dmgBase = Player.Entity.Dmg;
        float defBase = Player.Entity.Def;
        float velBase = Player.Entity.Vel;

        float hpFinal = hpBase * (statBonuses["Hp"]/100.0f) + hpBase;
        float mpFinal = mpBase * (statBonuses["Mp"]/100.0f) + Player.Entity.MpAtual;
        float strFinal = strBase * (statBonuses["Str"]/100.0f) + strBase;
        float dmgFinal = dmgBase * (statBonuses["Dmg"]/100.0f) + dmgBase;
        float defFinal = defBase * (statBonuses["Def"]/100.0f) + defBase;
        float velFinal = velBase * (statBonuses["Vel"]/100.0f) + velBase;

        Player.Entity.HpAtual = Mathf.CeilToInt(hpFinal);
        Player.Entity.MpAtual =  Mathf.CeilToInt(mpFinal);
        Player.Entity.Str =  Mathf.CeilToInt(strFinal);
        Player.Entity.Dmg =  Mathf.CeilToInt(dmgFinal);
        Player.Entity.Def =  Mathf.CeilToInt(defFinal);
        Player.Entity.Vel =  Mathf.CeilToInt(velFinal);

        if(Player.Entity.HpAtual > Player.Entity.Hp)
        {
            Player.Entity.HpAtual = Player.Entity.Hp;
        }
        if(Player.Entity.MpAtual > Player.Entity.Mp)
        {
            Player.Entity.MpAtual = Player.Entity.Mp;
        }
        statBonuses["Hp"]=0;
        statBonuses["Mp"]=0;
        statBonuses["Str"]=0;
        statBonuses["Dmg"]=0;
        statBonuses["Def"]=0;
        statBonuses["Vel"]=0;
    }

    public void ItensUso()
    {
        if(Player!=null && Enemie1!=null)
        {
            InvPanel.SetActive(true);
        }
    }

    public void FecharUseItem()
    {
        if(Player!=null && Enemie1!=null)
        {
            InvPanel.SetActive(false);
        }
    }

    public void StatusBattle()
    {
        if(Player!=null && Enemie1!=null)
        {
            StatsPanel.SetActive(true);
            StatsPanel.GetComponent<StatsViewBattle>().PassarPersonagem(Player);
        }
    }

    public void FecharBattleStats()
    {
        if(Player!=null && Enemie1!=null)
        {
            StatsPanel.SetActive(false);
           
        }
    }

    public void RunBattle()
    {
        if(Player!=null && Enemie1!=null)
        {
            if(Player.RetornaSpeed()>Enemie1.RetornaSpeed())
            {
                // Random.Range with floats includes both ends, so a roll over 1–10 beats 2 about
                // eight times in nine and beats 5 about five times in nine. A faster player
                // escapes more often, and equal speed uses the harder roll.
                if(Random.Range(1f,10f)>2f)
                {
                    Debug.Log("Fugindo");
                    DesabilitarBattle();
                }
            }
            else
            {
                if(Random.Range(1f,10f)>5f)
                {
                    Debug.Log("Fugindo");
                    DesabilitarBattle();
                }
            }
        }
    }

    /// <summary>
    /// Clearing every Stats frees the slots that PassarEntity searches. HP and MP are saved before
    /// the battle object is hidden.
    /// </summary>
    public void DesabilitarBattle()
    {
        for (int i = 0; i < EnemieControllers.Length; i++)
        {
            EnemieControllers[i].Stats = null;
        }
        PlayerController.ActiveBattle=false;
        Enemie1= null;
        UseBuffItem=false;
        AtualizarPlayerStatus();
        Battle.SetActive(false);
    }

    /// <summary>
    /// Copies current HP and MP back to the static StatusPersonagem, which PlayerBatlleStats reads
    /// on its next OnEnable to start the following battle.
    /// </summary>
    public void AtualizarPlayerStatus()
    {
        StatusPersonagem.HpAtual = Player.Entity.HpAtual;
        StatusPersonagem.MpAtual = Player.Entity.MpAtual;
    }
}
