/// <summary>
/// Contract to perform a dodge for a Character and to check whether it can.
/// </summary>
public interface IDodge
{
    bool Dodge(Character player);
    bool CanDodge(Character player);
}
