using UnityEngine;


public class FPPoolObject : MonoBehaviour {

    /// <summary>
    /// Id of the type this pool object belongs to in the hierarchy of pool types.
    /// It is set indirectly by the pool type that instantiates the pool object.
    /// </summary>
    [HideInInspector]
    public int typeID = 0;

    /// <summary>
    /// Call this method if you want to send this object to the pool
    /// </summary>
    public virtual void Recycle()
    {
        // inUse is cleared before broadcasting, so RecycleToPool handlers already see the object
        // as free.
        inUse = false;
        BroadcastMessage("RecycleToPool");
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Whether this pool object is currently in use or not. You can use it to check whether or not to call the Recycle() method above as well.
    /// </summary>
    [HideInInspector]
    public bool inUse = false;

    /// <summary>
    /// Whether or not the first init after instantianting the pool this object if from should also broadcast 
    /// the InitFromPool event.
    /// </summary>
    public bool callInitEvenIfFirstUse = false;

    [HideInInspector]
    public bool firstUse = true;

    /// <summary>
    /// Calls the init message for the obj
    /// </summary>
    public virtual void Init()
    {
        gameObject.SetActive(true);
        inUse = true;
        
        // The first Init after instantiation skips InitFromPool unless callInitEvenIfFirstUse is
        // set.
        if (firstUse)
        {
            firstUse = false;
            if (!callInitEvenIfFirstUse)
            {
                return;
            }
        }
        BroadcastMessage("InitFromPool");
    }
}
