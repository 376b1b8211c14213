/*
 * Serializable record of one replay object: its ID, name, two times, flags, prefab and script
 * names, extra parameters, a live Replayable and one list per recorded data type.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ReplayableObject
{
    public int replayID;
    public string name;
    public float timeBorn;
    public float timeDie;
    public int flags;
    public ReplayFlags replayFlags;
    public bool additionalScriptInit;
    /// <summary>
    /// Only the two strings get initializers; the dictionary and lists start null in an instance
    /// created with new.
    /// </summary>
    public string objectPrefab = string.Empty;

    public string additionalScript = string.Empty;

    public Dictionary<string, object> additionalParams;

    public Replayable activeObject;
    public List<ReplayDataFloat> floats;
    public List<ReplayDataVec2> vec2s;
    public List<ReplayDataVec3> vec3s;
    public List<ReplayDataVec4> vec4s;
    public List<ReplayDataQuat> quats;
    public List<ReplayDataColor> colors;
    public List<ReplayDataInt> ints;
    public List<ReplayDataStr> strs;
    public List<ReplayDataBool> bools;
    public List<ReplayDataRef> refs;
}
