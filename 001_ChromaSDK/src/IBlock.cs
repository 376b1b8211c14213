/// <summary>
/// Contract asking whether a given Character can block.
/// </summary>
public interface IBlock
{
    bool CanBlock(Character player);
}
