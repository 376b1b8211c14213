/// <summary>
/// Enumerates three obstacle kinds: rock, icicle and wood.
/// </summary>
public enum ObstacleClass
{
    ROCK,
    ICICLE,
    WOOD
}
