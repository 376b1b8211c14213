using UnityEngine;

/// <summary>
/// Holds a prefab reference only; it has no behaviour of its own.
/// </summary>
public class PrefabExpander : MonoBehaviour
{
    public GameObject prefabToExpand;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
