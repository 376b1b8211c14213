/*
 * Keeps a pool of clones of one original object, parented under a holder. mPooledObjects lists
 * only the idle instances. RetrieveObject initialises one and removes it, and DepositObject
 * recycles it and adds it back.
 */
using System.Collections.Generic;
using UnityEngine;

public class FPPoolType{
    private GameObject mTypeHolder;
    private Object mOriginalObj;
    /// <summary>
    /// Retrieved objects leave this list and return to it only through DepositObject.
    /// </summary>
    private List<FPPoolObject> mPooledObjects = new List<FPPoolObject>();

    public int typeID = 0;

    public FPPoolType(Object originalObj, GameObject holder, int poolSize)
    {
        mOriginalObj = originalObj;
        // Every instance is stamped with the original's instance ID in InstantianteNewObj.
        typeID = mOriginalObj.GetInstanceID();
        mTypeHolder = holder;
        for(int i = 0; i < poolSize; i++)
        {
            InstantianteNewObj();
        }
    }

    /// <summary>
    /// Returns a FPPoolObject that contains the script you added to your pool object. Just cast it into your object type, so you can
    /// use your script methods and properties.
    /// </summary>
    /// <returns></returns>
    public FPPoolObject RetrieveObject()
    {
        // An empty pool grows by one instance before the search.
        if(mPooledObjects.Count == 0)
        {
            InstantianteNewObj();
        }

        FPPoolObject obj = null;
        for(int i = 0; i < mPooledObjects.Count; i++)
        {
            obj = mPooledObjects[i];
            if (!obj.inUse)
                break;
        }       

        if (obj == null)
        {
            return null;
        }

        obj.Init();

        mPooledObjects.Remove(obj);

        return obj;
    }

    public void DepositObject(FPPoolObject obj)
    {
        mPooledObjects.Add(obj);
        obj.Recycle();
        
        RectTransform rt = obj.GetComponent<RectTransform>();
        if (rt)
        {
            // Passing false keeps the UI element's local layout values under the holder.
            rt.SetParent(mTypeHolder.transform, false);
        }
        else
        {
            obj.transform.parent = mTypeHolder.transform;
        }
    }

    private void InstantianteNewObj()
    {
        // The original must be a GameObject with an FPPoolObject on its root, or the following
        // lines throw a null reference exception.
        GameObject obj =  Object.Instantiate(mOriginalObj) as GameObject;
        FPPoolObject fpPool = obj.GetComponent<FPPoolObject>();
        fpPool.typeID = typeID;

        RectTransform rt = obj.GetComponent<RectTransform>();
        if (rt)
        {
            rt.SetParent(mTypeHolder.transform, false);
        }
        else
        {
            obj.transform.parent = mTypeHolder.transform;
        }
        
        mPooledObjects.Add(fpPool);
    }
}
