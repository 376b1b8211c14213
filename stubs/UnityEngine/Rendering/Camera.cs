// Stand-in for UnityEngine.Camera (Unity engine): keeps its settings and draws nothing. Camera.main is the
// first enabled camera on an active object tagged "MainCamera". Projections are orthographic (every
// camera here is treated as one): the view is 2*orthographicSize high and aspect times that wide,
// centred on the camera's position and turned with its rotation; the screen is Screen.width x height
// and the camera covers its normalized rect of it; viewport/screen z is the distance in front.
namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public int cullingMask { get; set; } = -1;
		public float depth { get; set; }
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture { get; set; }

		public static Camera main
		{
			get
			{
				foreach (var c in FindObjectsOfType<Camera>())
					if (c.enabled && c.gameObject.tag == "MainCamera")
						return c;
				return null;
			}
		}

		public float pixelWidth { get { return rect.width * (targetTexture != null ? targetTexture.width : Screen.width); } }
		public float pixelHeight { get { return rect.height * (targetTexture != null ? targetTexture.height : Screen.height); } }
		public float aspect { get { return pixelHeight > 0 ? pixelWidth / pixelHeight : 1f; } }

		/// <summary>Copies the settings, the transform's position and rotation, and the layer of the other camera.</summary>
		public void CopyFrom(Camera other)
		{
			backgroundColor = other.backgroundColor;
			clearFlags = other.clearFlags;
			cullingMask = other.cullingMask;
			depth = other.depth;
			nearClipPlane = other.nearClipPlane;
			farClipPlane = other.farClipPlane;
			orthographic = other.orthographic;
			orthographicSize = other.orthographicSize;
			rect = other.rect;
			targetTexture = other.targetTexture;
			transform.position = other.transform.position;
			transform.rotation = other.transform.rotation;
			gameObject.layer = other.gameObject.layer;
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = 2f * orthographicSize, w = h * aspect;
			Quaternion r = transform.rotation;
			return transform.position + r * new Vector3((v.x - 0.5f) * w, (v.y - 0.5f) * h, v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			float h = 2f * orthographicSize, w = h * aspect;
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(l.x / w + 0.5f, l.y / h + 0.5f, l.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 s)
		{
			float sw = targetTexture != null ? targetTexture.width : Screen.width;
			float sh = targetTexture != null ? targetTexture.height : Screen.height;
			return new Vector3((s.x - rect.x * sw) / pixelWidth, (s.y - rect.y * sh) / pixelHeight, s.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 v)
		{
			float sw = targetTexture != null ? targetTexture.width : Screen.width;
			float sh = targetTexture != null ? targetTexture.height : Screen.height;
			return new Vector3(rect.x * sw + v.x * pixelWidth, rect.y * sh + v.y * pixelHeight, v.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
	}
}
