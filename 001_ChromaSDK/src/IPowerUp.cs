/// <summary>
/// Contract for a power-up effect, applied generally or to one Character.
/// </summary>
public interface IPowerUp
{
    void powerUpEffect();
    void powerUpEffect(Character charToAffect);
}
