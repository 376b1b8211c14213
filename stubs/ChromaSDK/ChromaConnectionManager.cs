// Stand-in for ChromaConnectionManager (Razer Chroma SDK): the session with the device service.
// Instance is made on first use and starts connecting; at the start of the next frame it is
// Connected if the service is available. A fresh world (EngineLoop.WorldReset) drops it.
using UnityEngine;

namespace ChromaSDK
{
	public class ChromaConnectionManager
	{
		static ChromaConnectionManager instance;

		static ChromaConnectionManager()
		{
			EngineLoop.WorldReset += () => instance = null;
			EngineLoop.BeforeFrame += () =>
			{
				if (instance == null || !instance.Connecting) return;
				instance.Connecting = false;
				instance.connected = ChromaDevices.ServiceAvailable;
				Debug.Log(instance.connected ? "Chroma: connected" : "Chroma: no device service");
			};
		}

		public static ChromaConnectionManager Instance
		{
			get
			{
				if (instance == null) instance = new ChromaConnectionManager();
				return instance;
			}
		}

		bool connected;
		readonly Api.ChromaApi api = new Api.ChromaApi();

		public bool Connecting { get; private set; }
		/// <summary>Lost as soon as the service goes away.</summary>
		public bool Connected { get { return connected && ChromaDevices.ServiceAvailable; } }
		public Api.ChromaApi ApiChromaInstance { get { return api; } }

		ChromaConnectionManager()
		{
			Connecting = true;
		}
	}
}
