/// <summary>
/// Marks what can hit a power-up or a team orb: a character rolling into it or a weapon.
/// </summary>
public interface IPowerUpCollidable
{
}
