/*
 * Component that only stores a networkID string on its GameObject.
 */
using UnityEngine;

public class NetworkObjectPrefs : MonoBehaviour {

    public string networkID;
}
