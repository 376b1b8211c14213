/// <summary>
/// Contract for objects that build a network object on request.
/// </summary>
public interface INetworkObjectFactory
{
    void BuildNetworkObject();
}
