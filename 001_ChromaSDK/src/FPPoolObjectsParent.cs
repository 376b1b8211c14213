using UnityEngine;

/// <summary>
/// The children of such object, will also receive the Recycle and Init calls.
/// </summary>
public class FPPoolObjectsParent : FPPoolObject{

    public FPPoolObject[] children;

    public override void Recycle()
    {
        inUse = false;
        // Only the listed children are messaged, not this object itself, and each child's own
        // inUse flag is left unchanged.
        foreach (FPPoolObject child in children)
            child.BroadcastMessage("RecycleToPool");
        gameObject.SetActive(false);
    }

    public override void Init()
    {
        gameObject.SetActive(true);
        inUse = true;

        if (firstUse)
        {
            firstUse = false;
            if (!callInitEvenIfFirstUse)
            {
                return;
            }
        }

        // InitFromPool goes to each child's hierarchy, not to this object.
        foreach (FPPoolObject child in children)
            child.BroadcastMessage("InitFromPool");
    }

}
