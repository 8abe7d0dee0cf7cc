/*
 * Tracks a conversation with two indexes: falaAtual over its Falas, and textoAtual over the
 * current line's IdTexto keys, each key looked up in the localization table tableName.
 * IniciarDialogo resets both indexes and sets PlayerController.DialogoAtivo. ProximaFala, wired to
 * the continue button, advances them, and MostrarFala then shows a line, shows the question, or
 * ends. Choosing an option removes the option buttons and either starts that option's Conversa
 * with the same npc or ends.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;

/// <summary>
/// Shows a conversation line by line in the dialogue box, then its question with one button per
/// option. While it runs, PlayerController.DialogoAtivo blocks the hero. When a conversation ends
/// with a special option, the npc's NpcSample opens the forge or the shop.
/// </summary>
public class SistemaDialogo : MonoBehaviour
{
    public GameObject caixaDialogo;
    public TextMeshProUGUI nomeTexto;
    public TextMeshProUGUI falaTexto;
    public Button botaoContinuar;
    public Transform painelOpcoes;
    public Button prefabOpcao;
    public string tableName = "Dialogo";

    private Conversa conversaAtual;
    private GameObject npcAtual;
    private int falaAtual;
    private int textoAtual;
    private List<GameObject> opcoesCriadas = new List<GameObject>();

    public void IniciarDialogo(Conversa conversa, GameObject npc)
    {
        conversaAtual = conversa;
        npcAtual = npc;
        falaAtual = 0;
        textoAtual = 0;
        PlayerController.DialogoAtivo = true;
        caixaDialogo.SetActive(true);
        MostrarFala();
    }

    public void ProximaFala()
    {
        // A line with two keys takes two clicks. For example, key counts [2, 1] step through
        // (0,0), (0,1) and (1,0), then reach (2,0), which is past Falas and leads to the question
        // or the end.
        textoAtual++;
        if (textoAtual >= conversaAtual.Falas[falaAtual].IdTexto.Length)
        {
            falaAtual++;
            textoAtual = 0;
        }
        MostrarFala();
    }

    private void MostrarFala()
    {
        if (falaAtual < conversaAtual.Falas.Length)
        {
            FalasDaConversa fala = conversaAtual.Falas[falaAtual];
            nomeTexto.text = fala.Personagem.Nome;
            falaTexto.text = LocalizationSettings.StringDatabase.GetLocalizedString(tableName, fala.IdTexto[textoAtual]);
            botaoContinuar.gameObject.SetActive(true);
        }
        else if (conversaAtual.Pergunta != null && conversaAtual.Pergunta.opcoes != null && conversaAtual.Pergunta.opcoes.Length > 0)
        {
            MostrarPergunta(conversaAtual.Pergunta);
        }
        else
        {
            EncerrarDialogo();
        }
    }

    private void MostrarPergunta(Pergunta pergunta)
    {
        // The question text is shown as stored rather than looked up in the table. The continue
        // button is hidden, so only the options move on.
        falaTexto.text = pergunta.pergunta;
        botaoContinuar.gameObject.SetActive(false);
        foreach (Opcoes opcao in pergunta.opcoes)
        {
            Button botao = Instantiate(prefabOpcao, painelOpcoes);
            botao.name = opcao.opcao;
            botao.GetComponentInChildren<TextMeshProUGUI>().text = opcao.opcao;
            // foreach gives each iteration its own opcao, so each button's listener picks its own
            // option.
            botao.onClick.AddListener(() => EscolherOpcao(opcao));
            opcoesCriadas.Add(botao.gameObject);
        }
    }

    private void EscolherOpcao(Opcoes opcao)
    {
        foreach (GameObject botao in opcoesCriadas)
        {
            Destroy(botao);
        }
        opcoesCriadas.Clear();

        if (opcao.Conversa != null)
        {
            IniciarDialogo(opcao.Conversa, npcAtual);
        }
        else
        {
            EncerrarDialogo();
        }
    }

    private void EncerrarDialogo()
    {
        caixaDialogo.SetActive(false);
        PlayerController.DialogoAtivo = false;

        // conversaAtual is the last conversation started, so after a chained option it is that
        // conversation's special option which opens the forge or shop.
        if (conversaAtual.OpcoesEspeciais != OpcoesEspeciais.Nenhuma && npcAtual != null)
        {
            npcAtual.GetComponent<NpcSample>().OpcaoEspecial(conversaAtual.OpcoesEspeciais);
        }
    }
}
