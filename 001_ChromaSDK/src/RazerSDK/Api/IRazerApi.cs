/*
 * Contract to get Chroma SDK info and to post an SDK input.
 */
using RazerSDK.Client;
using RazerSDK.ChromaPackage.Model;

namespace RazerSDK.Api
{
    public interface IRazerApi
    {
        GetChromaSdkResponse GetChromaSdk();
        PostChromaSdkResponse PostChromaSdk(ChromaSdkInput baseInput);
    }
}
