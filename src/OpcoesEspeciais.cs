/// <summary>
/// What a conversation opens when it ends; Nenhuma opens nothing.
/// </summary>
public enum OpcoesEspeciais
{
    Nenhuma,
    Forja,
    Loja,
    LojaComprar,
    lojaVender
}
