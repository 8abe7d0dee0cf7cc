/*
 * Starts a villager's dialogue and, when a special option is picked, opens the forge or the shop's
 * buy or sell menu through components on the same object.
 */
using UnityEngine;

public class NpcSample : MonoBehaviour
{
    public  SistemaDialogo dialogo;
    public Conversa conversa;
    public OpcoesEspeciais MenuNPC;

    
    
    public void IniciarD()
    {
        dialogo.IniciarDialogo(conversa,gameObject);
    } 

    public void OpcaoEspecial(OpcoesEspeciais opcao)
    {
        // The NPC's own MenuNPC decides which menu opens. A forge NPC ignores the argument, while
        // a shop NPC uses it to choose buying or selling and does nothing for any other value.
        if(MenuNPC == OpcoesEspeciais.Forja)
        {
            GetComponent<ForjaCreater>().CreateForja();
        }
        if(MenuNPC==OpcoesEspeciais.Loja)
        {
            if(opcao == OpcoesEspeciais.LojaComprar)
            {
                GetComponent<LojaCompraCreater>().CreateLoja();
            }
            else if(opcao == OpcoesEspeciais.lojaVender)
            {
                GetComponent<LojaCreatorVenda>().CreateLoja();
            }
        }
    }
}
