/*
 * Declares a contract for objects exposing a parameterless Update method.
 */
namespace ChromaSDK
{
    public interface IUpdate
    {
        void Update();
    }
}
