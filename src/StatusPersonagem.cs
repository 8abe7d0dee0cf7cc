/*
 * Keeps the player character's stats in static fields, so they outlive scenes and other scripts
 * such as StatusView can read them. On a new game, Start keeps the first character object, rolls
 * base stats from a luck value and copies base stats into the final ones. CalcularXp spends gained
 * XP against FaltaXp and calls UparNivel, which raises the base stats. UparNivel then calls
 * CalcularStatus, which adds the percentage bonuses in PerForca, PerDmg, PerDefesa and
 * PerVelocidade.
 */
using UnityEngine;

public class StatusPersonagem : MonoBehaviour
{
    public static string nome = "???";
    public static int Nivel = 1;
    public static int PontosDisponiveis = 5;
    /// <summary>
    /// This is the XP still needed for the next level. It counts down and is reset by UparNivel.
    /// </summary>
    public static int FaltaXp = 100;
    public int XpAtualNv;
    public static int Elemento = 0;
    public static int Elemento2 = -1;
    public static GameObject ObjetoPersonagem;
    public static Sprite SpriteAtual;
    public bool NewGame = true;

    public static int Hp;
    public static int Mp;
    public static int Forca;
    public static int Dmg;
    public static int Defesa;
    public static int Sorte;
    public static int Velocidade;
    public static int NElementos;
    public static int Titulo;
    public static int Gold;

    public static int HpAtual;
    public static int MpAtual;
    public static int ForcaFinal;
    public static int DmgFinal;
    public static int DefesaFinal;
    public static int VelocidadeFinal;

    
    /// <summary>
    /// These are six percentage bonus slots per stat, summed by CalcularStatus, so each array must
    /// keep at least six entries.
    /// </summary>
    public static int[] PerForca = new int[6];
    public static int[] PerDmg = new int[6];
    public static int[] PerDefesa = new int[6];
    public static int[] PerVelocidade = new int[6];

    public static int idHead;
    public static int idChest;
    public static int idLeggs;
    public static int idFeet;
    public static int idRing;
    public static int idSword;


    // Start is called before the first frame update
    void Start()
    {
        // A second character, from a scene holding it loaded again, leaves the kept one's stats.
        if (ObjetoPersonagem != null)
        {
            Destroy(gameObject);
            return;
        }

        // NewGame is an instance field, so each new character rolls fresh stats unless set to false
        // in the Inspector.
        if (NewGame)
        {
            Sorte = Random.Range(0, 101);
            GerarStatusPrimarios();
            nome = "???";
            // The statics outlive the last game's character, so a new game starts them over.
            Nivel = 1;
            Gold = 0;
            FaltaXp = 100;
            PontosDisponiveis = 5;
            PerForca = new int[6];
            PerDmg = new int[6];
            PerDefesa = new int[6];
            PerVelocidade = new int[6];
            NewGame = false;
        }

        


        // HP and MP are set to fixed values on every kept character's Start, even for a rolled
        // maximum that differs.
        HpAtual = 45;
        MpAtual = 25;


        // The final stats equal the base ones here. Bonuses in the Per arrays apply only once
        // CalcularStatus runs.
        XpAtualNv = FaltaXp;
        ForcaFinal = Forca;
        DmgFinal = Dmg;
        DefesaFinal = Defesa;
        VelocidadeFinal = Velocidade;
        
        SpriteRenderer personagemSprite = GetComponent<SpriteRenderer>();

        if (personagemSprite != null)
        {
            SpriteAtual = personagemSprite.sprite;
        }



        // Garante que o personagem seja reutilizado
        
        ObjetoPersonagem = gameObject;

    }

    public static void CalcularStatus(){

        float forcaPorcentagem = 0f, dmgPorcentagem = 0f, defesaPorcentagem = 0f,velPorcentagem = 0f;
        float auxForca = Forca,auxDmg = Dmg, auxDefesa = Defesa, auxVelocidade = Velocidade;
        float auxFinalForca = auxForca, auxFinalDmg = auxDmg, auxFinalDefesa = auxDefesa, auxFinalVelocidade = auxVelocidade;

        for (int i = 0; i < 6; i++)
        {
            forcaPorcentagem += PerForca[i];
            dmgPorcentagem += PerDmg[i];
            defesaPorcentagem += PerDefesa[i];
            velPorcentagem += PerVelocidade[i];
        }

        forcaPorcentagem /= 100;
        dmgPorcentagem /= 100;
        defesaPorcentagem /= 100;
        velPorcentagem /= 100;


        // Example: Forca 10 with bonuses summing to 25 gives 10 + 10 × 0.25 = 12.5, which rounds
        // up to a ForcaFinal of 13.
        auxFinalForca += auxForca * forcaPorcentagem;
        auxFinalDmg += auxDmg * dmgPorcentagem;
        auxFinalDefesa += auxDefesa * defesaPorcentagem;
        auxFinalVelocidade += auxVelocidade * velPorcentagem;


        // CeilToInt rounds up, so any fractional bonus adds a full point.
        ForcaFinal = Mathf.CeilToInt(auxFinalForca);
        DmgFinal = Mathf.CeilToInt(auxFinalDmg);
        DefesaFinal = Mathf.CeilToInt(auxFinalDefesa);
        VelocidadeFinal = Mathf.CeilToInt(auxFinalVelocidade);


    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void GerarStatusPrimarios()
    {
        
        // With int bounds, Random.Range excludes the top, so Sorte runs from 0 to 100. That gives
        // tiers of 0–10, 11–30, 31–50, 51–70, 71–90, 91–99 and 100, and each higher tier raises
        // every stat.
        if(Sorte <= 10)
        {
            Hp = 100;
            Mp = 50;
            Forca = 10;
            Dmg= 5;
            Defesa = 5;
            Velocidade = 5;
            NElementos = 1;
        }
        else if (Sorte <= 30)
        {
            Hp = 110;
            Mp = 55;
            Forca = 11;
            Dmg= 6;
            Defesa = 6;
            Velocidade = 6;
            NElementos = 1;
        }
        else if (Sorte <= 50)
        {
            Hp = 120;
            Mp = 60;
            Forca = 12;
            Dmg= 7;
            Defesa = 7;
            Velocidade = 7;
            NElementos = 1;
        }
         else if (Sorte <= 70)
        {
            Hp = 130;
            Mp = 65;
            Forca = 13;
            Dmg= 8;
            Defesa = 8;
            Velocidade = 8;
            // Random.Range(1, 3) yields 1 or 2, so this tier gets one or two elements with even
            // odds.
            int sorteClasse = Random.Range(1, 3);

            if (sorteClasse == 1)
            {
                NElementos = 1;
            }
            if (sorteClasse == 2)
            {
                NElementos = 2;
            }
        }
        else if (Sorte <= 90)
        {
            Hp = 140;
            Mp = 70;
            Forca = 14;
            Dmg= 9;
            Defesa = 9;
            Velocidade = 9;
            NElementos = 2;
        }
        else if (Sorte <= 99)
        {
            Hp = 150;
            Mp = 75;
            Forca = 15;
            Dmg= 10;
            Defesa = 10;
            Velocidade = 10;
            NElementos = 2;
        }
        else if (Sorte == 100)
        {
            Hp = 200;
            Mp = 100;
            Forca = 20;
            Dmg= 12;
            Defesa = 12;
            Velocidade = 12;
            NElementos = 2;
        }
    }

    public void AumentarGold()
    {
        Gold += 100;
    }

public void CalcularXp(int XpReceive)
{

    int auxXP = XpReceive;

    // Example at level 1 with FaltaXp 100: receiving 150 spends 100 on a level-up, FaltaXp becomes
    // 112, and the other 50 leave 62 to go. Receiving exactly 100 drops FaltaXp to 0, which
    // triggers the level-up at the end of that pass.
    while (auxXP > 0)
    {
        if (auxXP > FaltaXp)
        {
            
            XpReceive = FaltaXp;
            UparNivel();
            auxXP -= XpReceive;
        }
        if (auxXP <= FaltaXp)
        {
            FaltaXp -= auxXP;
            auxXP = 0;
        }
        if (FaltaXp <= 0)
        {
            UparNivel();
        }
    }

}

    public void AumentarXp()
    {
        // Adds a fixed 100 XP through the same path.
        CalcularXp(100);
    }

    public void UparNivel()
    {
        AumentarVida();
        AumentarEnergia();
        Forca += 1;
        Dmg += 1;
        Defesa += 1;
        Velocidade += 1;

        PontosDisponiveis += 5;

        // This uses the level before the increment below, so level 1 gives 112 and level 2 gives
        // 125 (100 × 1.2544, truncated).
        FaltaXp = (int)(100 * Mathf.Pow(1.12f, Nivel));
        // XpAtualNv keeps the full requirement of the new level, while FaltaXp counts down from
        // it.
        XpAtualNv = FaltaXp;

        Nivel += 1;
        // Recomputes the final stats so the base increases above reach them.
        CalcularStatus();


    }

    public void AumentarVida()
    {
                    float AntigaVida = HpAtual;
                    float AntigoTotal = Hp;
                    // Current HP stays at the same fraction of the maximum, so 50 of 100 becomes
                    // 55 of 110.
                    float auxtPorcentagem = AntigaVida / AntigoTotal;


                    Hp += 10;
                    HpAtual = Mathf.RoundToInt(Hp * auxtPorcentagem);
    }

    public void AumentarEnergia()
    {
                    float AntigaEnergia = MpAtual;
                    float AntigoTotal = Mp;
                    // The same applies to MP, so a full bar stays full: 50 of 50 becomes 55 of 55.
                    float auxEPorcentagem = AntigaEnergia / AntigoTotal;


                    Mp += 5;
                    MpAtual = Mathf.RoundToInt(Mp * auxEPorcentagem);
    }

   

}
