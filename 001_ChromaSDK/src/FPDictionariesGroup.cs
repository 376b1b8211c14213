/*
 * Turns serialized names, keys and values into nested runtime dictionaries. AddDict and removeDict
 * keep fpDictionaries and foldouts at matching indexes, and Init fills dictionaries.
 */
using System.Collections.Generic;
using UnityEngine;

public class FPDictionariesGroup : MonoBehaviour{

    public Dictionary<string, Dictionary<string, Object>> dictionaries = new Dictionary<string, Dictionary<string, Object>>();

    [SerializeField]
    public List<FPDictionary> fpDictionaries= new List<FPDictionary>();
    [SerializeField]
    public List<bool> foldouts = new List<bool>();


    public void AddDict(string name)
    {
        FPDictionary d = new FPDictionary(name);
        fpDictionaries.Add(d);
        foldouts.Add(true);
    }

    public void removeDict(int index)
    {
        if (fpDictionaries[index] != null)
        {
            fpDictionaries.RemoveAt(index);
            foldouts.RemoveAt(index);
        }
    }

    public void Init()
    {
        for (int i = 0; i < fpDictionaries.Count; i++)
        {
            FPDictionary d = fpDictionaries[i];
            Dictionary<string, Object> dict = new Dictionary<string, Object>();
            for (int e = 0; e < d.keys.Count; e++){
                // Keys and values are parallel lists read by index. A duplicate key, or a values
                // list shorter than keys, makes Add throw.
                dict.Add(d.keys[e], d.values[e]);
            }
            // Names must be unique, and calling Init a second time throws because every name is
            // already present.
            dictionaries.Add(d.name, dict);
        }
    }



}

[System.Serializable]
public class FPDictionary{
    public string name;
    
    [SerializeField, HideInInspector]
    public List<string> keys = new List<string>();
    [SerializeField, HideInInspector]
    public List<Object> values = new List<Object>();


    public FPDictionary(string name)
    {
        this.name = name;
    }
}
