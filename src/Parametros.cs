/// <summary>
/// The stat an item effect acts on.
/// </summary>
public enum Parametros
{
    RecuHp,
    RecuMp,
    PlusFor,
    PlusDmg,
    PlusDef,
    PlusVel
}
