/// <summary>
/// What an item does: used from the inventory, equipped, or used in battle.
/// </summary>
public enum TipoItem
{
    Uso,
    Equip,
    Buff
}
