// Stand-in for UnityEngine.ISerializationCallbackReceiver and ScriptableObject (Unity engine):
// Instantiate calls OnBeforeSerialize on the source and OnAfterDeserialize on the copy of a
// [Serializable] value that implements it. ScriptableObjects are plain assets (no messages).
using System;

namespace UnityEngine
{
	public interface ISerializationCallbackReceiver
	{
		void OnBeforeSerialize();
		void OnAfterDeserialize();
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			Cloner.FillDefaults(so);
			return so;
		}
	}
}
