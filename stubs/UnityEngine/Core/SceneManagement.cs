// Stand-in for UnityEngine.SceneManagement (Unity engine): scenes are built by code registered with
// SceneManager.RegisterScene (extra). A load (LoadScene, or LoadSceneAsync once allowSceneActivation is
// true; its progress holds at 0.9 from the frame after the call) happens at the end of a frame: roots
// not DontDestroyOnLoad and not assets are destroyed, the builder runs inside EngineLoop.Deferred, the
// scene becomes active, sceneLoaded and activeSceneChanged are raised and OnLevelWasLoaded is sent.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		internal int handle;
		internal string m_Name;
		internal int m_Index;

		internal Scene(int handle, string name, int index)
		{
			this.handle = handle;
			m_Name = name;
			m_Index = index;
		}

		public string name { get { return m_Name ?? ""; } }
		public int buildIndex { get { return m_Index; } }
		/// <summary>
		/// True for any handle not zero, so a Scene value kept from before a Single load still
		/// reads as loaded in this stub, while in Unity an unloaded scene's isLoaded is false.
		/// </summary>
		public bool isLoaded { get { return handle != 0; } }
		public bool IsValid() { return handle != 0; }
		public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }
		public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }
		public override bool Equals(object o) { return o is Scene && ((Scene)o).handle == handle; }
		public override int GetHashCode() { return handle; }
	}

	public static class SceneManager
	{
		static readonly List<string> names = new List<string>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<AsyncOperation> pending = new List<AsyncOperation>();
		static int nextHandle;
		static Scene active, loading;
		internal static readonly Scene dontDestroyScene = new Scene(-1, "DontDestroyOnLoad", -1);

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene, Scene> activeSceneChanged;

		static SceneManager() { ResetScenes(); }

		internal static Scene sceneForNewObjects { get { return loading.handle != 0 ? loading : active; } }

		/// <summary>Extra: the code that builds the named scene (cleared by EngineLoop.Reset); its build index is the registration order.</summary>
		public static void RegisterScene(string name, Action builder)
		{
			if (!builders.ContainsKey(name))
				names.Add(name);
			builders[name] = builder;
		}

		public static Scene GetActiveScene() { return active; }

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			var op = LoadSceneAsync(sceneName, mode);
			if (op != null)
				op.startFrame = -1;
		}

		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			if (sceneName == null || !builders.ContainsKey(sceneName))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
				return null;
			}
			var op = new AsyncOperation { sceneName = sceneName, mode = mode, startFrame = EngineLoop.FrameCount, allowSceneActivation = true };
			pending.Add(op);
			return op;
		}

		internal static void EndOfFrame()
		{
			foreach (var op in pending.ToArray())
			{
				bool ready = op.progress >= 0.9f;
				if (op.startFrame >= 0 && op.progress < 0.9f)
					op.progress = 0.9f;
				if (op.allowSceneActivation && (ready || op.startFrame < 0))
				{
					pending.Remove(op);
					Load(op);
				}
			}
		}

		static void Load(AsyncOperation op)
		{
			var scene = new Scene(++nextHandle, op.sceneName, names.IndexOf(op.sceneName));
			if (op.mode == LoadSceneMode.Single)
				EngineLoop.DestroyScene(dontDestroyScene);
			loading = scene;
			try
			{
				EngineLoop.Deferred(builders[op.sceneName]);
			}
			catch (Exception e)
			{
				EngineLoop.ReportException(e);
			}
			finally
			{
				loading = default(Scene);
			}
			var old = active;
			if (op.mode == LoadSceneMode.Single)
			{
				active = scene;
				Time.levelLoadD = Time.timeD;
			}
			op.progress = 1f;
			op.isDone = true;
			try
			{
				if (sceneLoaded != null)
					sceneLoaded(scene, op.mode);
				if (op.mode == LoadSceneMode.Single && activeSceneChanged != null)
					activeSceneChanged(old, scene);
			}
			catch (Exception e)
			{
				EngineLoop.ReportException(e);
			}
			EngineLoop.SendLevelLoaded(scene.buildIndex);
		}

		internal static void ResetScenes()
		{
			names.Clear();
			builders.Clear();
			pending.Clear();
			sceneLoaded = null;
			activeSceneChanged = null;
			active = new Scene(++nextHandle, "", -1);
			loading = default(Scene);
		}
	}
}
