/*
 * Extends the GameSparks RT web socket with methods that raise its open, close, error and message
 * events, plus a bool Update and a socket id.
 */
using GameSparksRT;

namespace GameSparks.Platforms
{
    public interface IControlledWebSocket : IGameSparksWebSocket
    {

		void TriggerOnClose();
        void TriggerOnOpen();
        void TriggerOnError(string message); 
        void TriggerOnMessage(string message);
        bool Update();

        int SocketId { get; }
    }
}
