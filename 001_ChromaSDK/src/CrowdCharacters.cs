/*
 * Asset that lists crowd character prefabs, each paired with an integer rarity, split into a
 * common set and an unlocked set.
 */
using UnityEngine;

[CreateAssetMenu(order = 1000, menuName = "Scriptable Object/Crowd Characters")]
public class CrowdCharacters : ScriptableObject
{
    [System.Serializable]
    public struct CrowdChar
    {
        public GameObject prefab;
        public int rarity;
    }

    public CrowdChar[] commonCharacters;
    public CrowdChar[] unlockedCharacters;
}
