using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Object pools keyed by prefab (the prefab needs an FPPoolObject). Each pool type has a holder
/// object under this manager; idle objects wait there inactive. GetObject makes the pool when
/// the prefab has none and grows it when it is empty; RecycleObject hands an object back to the
/// pool of the prefab it came from.
/// </summary>
public class FPPoolManager : MonoBehaviour
{
	public static FPPoolManager instance;

	readonly Dictionary<int, FPPoolType> _types = new Dictionary<int, FPPoolType>();

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		if (transform.parent == null)
			DontDestroyOnLoad(gameObject);
	}

	public bool ExistsPoolType(GameObject prefab)
	{
		return prefab != null && _types.ContainsKey(prefab.GetInstanceID());
	}

	public void InitPoolType(GameObject prefab, int count)
	{
		if (prefab == null || ExistsPoolType(prefab))
			return;
		GameObject holder = new GameObject(prefab.name + " Pool");
		holder.transform.SetParent(transform, false);
		_types[prefab.GetInstanceID()] = new FPPoolType(prefab, holder, count);
		foreach (Transform idle in holder.transform)
			idle.gameObject.SetActive(false);
	}

	public FPPoolObject GetObject(GameObject prefab)
	{
		if (!ExistsPoolType(prefab))
			InitPoolType(prefab, 0);
		return _types[prefab.GetInstanceID()].RetrieveObject();
	}

	/// <summary>
	/// An object already back in its pool is left alone; one without a pool is destroyed.
	/// </summary>
	public void RecycleObject(FPPoolObject obj)
	{
		FPPoolType type;
		if (_types.TryGetValue(obj.typeID, out type))
		{
			if (obj.inUse)
				type.DepositObject(obj);
		}
		else
			Destroy(obj.gameObject);
	}
}
