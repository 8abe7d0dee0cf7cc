/// <summary>
/// Equipment slots; None is an ordinary inventory slot that takes any item.
/// </summary>
public enum SlotTag
{
    None,
    Head,
    Chest,
    Legs,
    Feet,
    Ring,
    Sword
}
