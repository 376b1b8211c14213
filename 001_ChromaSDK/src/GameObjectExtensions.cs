/*
 * Finds a child GameObject by name or tag and returns null when nothing matches. Each search
 * checks all direct children first and then, if recursive, searches each child's subtree in order.
 * A direct child therefore wins over a deeper match that comes earlier.
 */
using UnityEngine;

public static class GameObjectExtensions
{
    public static GameObject GetChildByName(this GameObject obj, string objName, bool recursive = false)
    {
        var rect = obj.GetComponent<RectTransform>();

        if(rect)
        {
            // The RectTransform branch iterates children as Transform, since a UI object may
            // hold plain Transform children.
            foreach (Transform trans in rect)
            {
                if (trans.name == objName)
                {
                    return trans.gameObject;
                }
            }

            // Example: if the first child B holds a grandchild named X and a later direct child is
            // also named X, the later direct child is returned.
            if (recursive)
            {
                foreach (Transform trans in rect)
                {
                    // Each recursive call passes recursive on, so the whole subtree is searched.
                    // The first non-null result ends the loop.
                    var recGameObj = trans.gameObject.GetChildByName(objName, recursive);

                    if (recGameObj)
                    {
                        return recGameObj;
                    }
                }
            }
        }
        else
        {
            foreach (Transform trans in obj.transform)
            {
                if (trans.name == objName)
                {
                    return trans.gameObject;
                }
            }

            if (recursive)
            {
                foreach (Transform trans in obj.transform)
                {
                    var recGameObj = trans.gameObject.GetChildByName(objName, recursive);

                    if (recGameObj)
                    {
                        return recGameObj;
                    }
                }
            }
        }

        return null;
    }

    public static GameObject GetChildByTag(this GameObject obj, string tag, bool recursive = false)
    {
        foreach (Transform trans in obj.transform)
        {
            if (trans.tag == tag)
            {
                return trans.gameObject;
            }
        }

        // Uses the same order as GetChildByName: all direct children are checked before any
        // subtree.
        if (recursive)
        {
            foreach (Transform trans in obj.transform)
            {
                var recGameObj = trans.gameObject.GetChildByTag(tag, recursive);

                if (recGameObj)
                {
                    return recGameObj;
                }
            }
        }

        return null;
    }
}
