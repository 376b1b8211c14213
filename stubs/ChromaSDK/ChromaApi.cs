// Stand-in for ChromaSDK.Api.ChromaApi (Razer Chroma SDK REST client): each Put*Static call sets a
// static BGR colour on one device class of the device stand-in (ChromaDevices).
namespace ChromaSDK.Api
{
	public class ChromaApi
	{
		public void PutChromaLinkStatic(int bgr) { ChromaDevices.SetColor("ChromaLink", bgr); }
		public void PutHeadsetStatic(int bgr) { ChromaDevices.SetColor("Headset", bgr); }
		public void PutKeyboardStatic(int bgr) { ChromaDevices.SetColor("Keyboard", bgr); }
		public void PutKeypadStatic(int bgr) { ChromaDevices.SetColor("Keypad", bgr); }
		public void PutMouseStatic(int bgr) { ChromaDevices.SetColor("Mouse", bgr); }
		public void PutMousepadStatic(int bgr) { ChromaDevices.SetColor("Mousepad", bgr); }
	}
}
