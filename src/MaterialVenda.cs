/// <summary>
/// Price categories of the sell shop; Comum is the general one.
/// </summary>
public enum MaterialVenda
{
    Comum,
    Metal
}
