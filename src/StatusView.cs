/*
 * Drives the status and inventory screens of the player menu, including spending level-up points.
 * AbrirStatus copies the static stats from StatusPersonagem into private working copies. The
 * Aumentar methods spend a point on a copy and the Diminuir methods refund one. Nothing reaches
 * StatusPersonagem until Confirmar writes the copies back and recomputes the final stats. Cancelar
 * reloads the copies and discards unconfirmed changes.
 */
using TMPro;
using UnityEngine;

public class StatusView : MonoBehaviour
{
    public GameObject menuPlayer;
    public GameObject statusScreen;
    public GameObject InventoryScreen; 

    public TextMeshProUGUI nome;
    public TextMeshProUGUI elemento,titulo,nivel,gold,xp; 

    public TextMeshProUGUI HpText, MpText, forca, pd, dmg, defesa, velocidade;
    /// <summary>
    /// These working copies are edited by the plus and minus buttons and are serialized, so they
    /// show in the Inspector.
    /// </summary>
    [SerializeField]
    private  int pdAtual, hpAtual , MpAtual, forcaAtual, dmgAtual, defesaAtual, velocidadeAtual; 
    /// <summary>
    /// These are the maximum HP and MP under edit, and they are not serialized.
    /// </summary>
    private int hpTotal, mpTotal;

    


    public void AbrirStatus()
    {
        if (statusScreen != null)
        {
            // Hides the main menu while the status screen is shown. FecharStatus restores it.
            statusScreen.SetActive(true);
            menuPlayer.SetActive(false);

            nome.text = "???";
            // The title label shows the luck roll Sorte, and the name label is fixed to ???.
            titulo.text = StatusPersonagem.Sorte.ToString();
            nivel.text = StatusPersonagem.Nivel.ToString();
            // Shows the XP still missing for the next level, not the XP earned.
            xp.text = StatusPersonagem.FaltaXp.ToString();
            gold.text = StatusPersonagem.Gold.ToString();
            hpAtual = StatusPersonagem.HpAtual;
            MpAtual = StatusPersonagem.MpAtual;
            hpTotal = StatusPersonagem.Hp;
            mpTotal = StatusPersonagem.Mp;
            forcaAtual = StatusPersonagem.Forca;
            pdAtual = StatusPersonagem.PontosDisponiveis;
            dmgAtual = StatusPersonagem.Dmg;
            defesaAtual = StatusPersonagem.Defesa;
            velocidadeAtual = StatusPersonagem.Velocidade;
            AtualizarElemento();
            AtualizaTexto();

        }
    }

    void Start()
    {
        
        // Turning the inventory screen on and off once lets its components run their activation
        // callbacks, and the screen ends hidden.
        if(Inventory.Singleton == null)
        {
            InventoryScreen.SetActive(true);
            InventoryScreen.SetActive(false);
        }
    }

    public void AbrirInventario()
    {
        if (InventoryScreen != null)
        {
            InventoryScreen.SetActive(true);
            menuPlayer.SetActive(false);
        }
    }


    public void Voltar()
    {
        // FecharStatus is called by name after 0.1 seconds, so renaming it breaks this call
        // without a compile error.
        Invoke("FecharStatus", 0.1f);
    }

    public void VoltarInventario()
    {
        // FecharInventario is also called by name after 0.1 seconds.
        Invoke("FecharInventario", 0.1f);
    }

    public void FecharStatus()
    {
        statusScreen.SetActive(false);
        menuPlayer.SetActive(true);
    }

    public void FecharInventario()
    {
        InventoryScreen.SetActive(false);
        menuPlayer.SetActive(true);
    }

    void AtualizarElemento()
    {
        // Sets the label to the name at index Elemento. An index outside the list, such as -1,
        // leaves the label unchanged.
        for (int i = 0; i < Elementos.ElementosDisponivies.Length; i++)
        {
            if(StatusPersonagem.Elemento == i)
            {
                elemento.text = Elementos.ElementosDisponivies[i];
            }
        }
    }

    void AtualizaTexto()
    {
            HpText.text = hpAtual.ToString() + "/" + hpTotal.ToString();
            MpText.text = MpAtual.ToString() + "/" + mpTotal.ToString();
            forca.text = forcaAtual.ToString();
            pd.text = pdAtual.ToString();
            dmg.text = dmgAtual.ToString();
            defesa.text = defesaAtual.ToString();
            velocidade.text = velocidadeAtual.ToString();
    }

     public void AumentarVida()
    {
        // Example: 50 of 100 HP becomes 55 of 110, and one point is spent.
        if(pdAtual > 0)
        {
            float AntigaVida = hpAtual;
            float AntigoTotal = hpTotal;
            float auxtPorcentagem = AntigaVida / AntigoTotal;


            hpTotal += 10;
            hpAtual = Mathf.RoundToInt(hpTotal * auxtPorcentagem);
            pdAtual -= 1;
            AtualizaTexto();
        }
       
    }

    public void DiminuirVida()
    {
        // A refund needs at least one unconfirmed point spent and a maximum above the stored
        // value, so the minus button cannot go below the confirmed stats.
        if(StatusPersonagem.PontosDisponiveis != pdAtual && hpTotal > StatusPersonagem.Hp)
        {
            float AntigaVida = hpAtual;
            float AntigoTotal = hpTotal;
            float auxtPorcentagem = AntigaVida / AntigoTotal;


            hpTotal -= 10;
            // This reverses the scaling, so 55 of 110 returns to 50 of 100.
            hpAtual = Mathf.RoundToInt(hpTotal * auxtPorcentagem);
            pdAtual += 1;
            AtualizaTexto();
        }
       
    }


    public void AumentarEnergia()
    {
        if(pdAtual > 0)
        {
            float AntigoEnergia = MpAtual;
            float AntigoTotal = mpTotal;
            float auxtPorcentagem = AntigoEnergia / AntigoTotal;


            // MP moves in steps of 5 per point, while HP moves in steps of 10.
            mpTotal +=  5;
            MpAtual = Mathf.RoundToInt(mpTotal * auxtPorcentagem);
            pdAtual -= 1;
            AtualizaTexto();
        }
        
    }

        public void DiminuirEnergia()
    {
        if(StatusPersonagem.PontosDisponiveis != pdAtual && mpTotal > StatusPersonagem.Mp)
        {
            float AntigoEnergia = MpAtual;
            float AntigoTotal = mpTotal;
            float auxtPorcentagem = AntigoEnergia / AntigoTotal;


            mpTotal -= 5;
            MpAtual = Mathf.RoundToInt(mpTotal * auxtPorcentagem);
            pdAtual += 1;
            AtualizaTexto();
        }
        
    }

    public void AumentarForca()
    {
        if(pdAtual > 0)
        {
            forcaAtual += 1;
            pdAtual -= 1;
            AtualizaTexto();
        }
    }
    public void DiminuirForca()
    {
        // Uses the same refund rule as DiminuirVida, with the floor at the stored base Forca.
        if(StatusPersonagem.PontosDisponiveis != pdAtual && forcaAtual > StatusPersonagem.Forca)
        {
            forcaAtual -= 1;
            pdAtual += 1;
            AtualizaTexto();
        }
    }

    public void AumentarDmg()
    {
        if(pdAtual > 0)
        {
            dmgAtual += 1;
            pdAtual -= 1;
            AtualizaTexto();
        }
    }
    public void DiminuirDmg()
    {
        if(StatusPersonagem.PontosDisponiveis != pdAtual && dmgAtual > StatusPersonagem.Dmg)
        {
            dmgAtual -= 1;
            pdAtual += 1;
            AtualizaTexto();
        }
    }


    public void AumentarDefesa()
    {
        if(pdAtual > 0)
        {
            defesaAtual += 1;
            pdAtual -= 1;
            AtualizaTexto();
        }
    }
    public void DiminuirDefesa()
    {
        if(StatusPersonagem.PontosDisponiveis != pdAtual && defesaAtual > StatusPersonagem.Defesa)
        {
            defesaAtual -= 1;
            pdAtual += 1;
            AtualizaTexto();
        }
    }

    public void AumentarVelocidade()
    {
        if(pdAtual > 0)
        {
            velocidadeAtual += 1;
            pdAtual -= 1;
            AtualizaTexto();
        }
    }
    public void DiminuirVelocidade()
    {
        if(StatusPersonagem.PontosDisponiveis != pdAtual && velocidadeAtual > StatusPersonagem.Velocidade)
        {
            velocidadeAtual -= 1;
            pdAtual += 1;
            AtualizaTexto();
        }
    }

    public void Confirmar()
    {
        // Only base and current values are written. The final stats are then derived by
        // CalcularStatus from the new base values plus the bonus arrays.
        StatusPersonagem.Hp = hpTotal;
        StatusPersonagem.Mp = mpTotal;
        StatusPersonagem.HpAtual = hpAtual;
        StatusPersonagem.MpAtual = MpAtual;
        StatusPersonagem.Forca = forcaAtual;
        StatusPersonagem.Dmg = dmgAtual;
        StatusPersonagem.Defesa = defesaAtual;
        StatusPersonagem.Velocidade = velocidadeAtual;
        StatusPersonagem.PontosDisponiveis = pdAtual;
        StatusPersonagem.CalcularStatus();
        

        AtualizaTexto();


    }
    public void Cancelar()
    {
        hpTotal = StatusPersonagem.Hp;
        mpTotal = StatusPersonagem.Mp;
        hpAtual = StatusPersonagem.HpAtual;
        MpAtual = StatusPersonagem.MpAtual;
        forcaAtual = StatusPersonagem.Forca;
        dmgAtual = StatusPersonagem.Dmg;
        defesaAtual = StatusPersonagem.Defesa;
        velocidadeAtual = StatusPersonagem.Velocidade;
        pdAtual = StatusPersonagem.PontosDisponiveis;
        // The copies now match StatusPersonagem again, so the minus buttons refuse until points
        // are spent anew.
        StatusPersonagem.CalcularStatus();
        AtualizaTexto();
    }


}
