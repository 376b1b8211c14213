// Stand-in for RazerSDK.ChromaPackage.Model (Razer Chroma REST client models): named only by the
// project's IRazerApi, so they carry nothing.
namespace RazerSDK.ChromaPackage.Model
{
	public class GetChromaSdkResponse { }
	public class PostChromaSdkResponse { }
	public class ChromaSdkInput { }
}
