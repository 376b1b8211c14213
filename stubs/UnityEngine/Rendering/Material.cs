// Stand-in for UnityEngine.Material and UnityEngine.Shader (Unity engine): a material keeps its shader and a
// property store keyed by Shader.PropertyToID ids (the string overloads go through the same ids);
// new Material(Material) copies both. Shader.Find returns one shader per name; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

		Shader(string name) { this.name = name; }

		/// <summary>
		/// Every name gives a shader here: the first request creates it and later requests reuse
		/// it. Unity's Shader.Find returns null for a name it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s;
			if (!shaders.TryGetValue(name, out s))
				shaders[name] = s = new Shader(name);
			return s;
		}

		public static int PropertyToID(string name)
		{
			int id;
			if (!ids.TryGetValue(name, out id))
				ids[name] = id = ids.Count + 1;
			return id;
		}
	}

	public class Material : Object
	{
		Dictionary<int, object> props = new Dictionary<int, object>();

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			props = new Dictionary<int, object>(source.props);
		}

		public Shader shader { get; set; }

		T Get<T>(int id)
		{
			object v;
			return props.TryGetValue(id, out v) && v is T ? (T)v : default(T);
		}

		public Color GetColor(int id) { return Get<Color>(id); }
		public Color GetColor(string name) { return Get<Color>(Shader.PropertyToID(name)); }
		public float GetFloat(int id) { return Get<float>(id); }
		public float GetFloat(string name) { return Get<float>(Shader.PropertyToID(name)); }
		public Texture GetTexture(int id) { return Get<Texture>(id); }
		public Texture GetTexture(string name) { return Get<Texture>(Shader.PropertyToID(name)); }
		public Vector4 GetVector(int id) { return Get<Vector4>(id); }
		public Vector4 GetVector(string name) { return Get<Vector4>(Shader.PropertyToID(name)); }

		public void SetColor(int id, Color value) { props[id] = value; }
		public void SetColor(string name, Color value) { props[Shader.PropertyToID(name)] = value; }
		public void SetFloat(int id, float value) { props[id] = value; }
		public void SetFloat(string name, float value) { props[Shader.PropertyToID(name)] = value; }
		public void SetTexture(int id, Texture value) { props[id] = value; }
		public void SetTexture(string name, Texture value) { props[Shader.PropertyToID(name)] = value; }
		public void SetVector(int id, Vector4 value) { props[id] = value; }
		public void SetVector(string name, Vector4 value) { props[Shader.PropertyToID(name)] = value; }
	}
}
