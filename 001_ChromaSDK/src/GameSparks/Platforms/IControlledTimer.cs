/*
 * Extends the GameSparks RT timer with an Update taking a tick count.
 */
using GameSparksRT;

namespace GameSparks.Platforms
{
    public interface IControlledTimer : IGameSparksTimer
    {
        void Update(long ticks);
    }
}
