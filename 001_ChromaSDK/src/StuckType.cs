/// <summary>
/// Enumerates four stuck states: not stuck, stuck, character and obstacle.
/// </summary>
public enum StuckType
{
    NOT_STUCK,
    STUCK,
    CHARACTER,
    OBSTACLE
}
