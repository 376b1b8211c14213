/*
 * Asset holding a list of key names and a maximum index, 4 by default.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[CreateAssetMenu(menuName = "Scriptable Object/Storage Config", order = 1000)]
public class StorageConfig : ScriptableObject
{
	public List<string> keysToSave;
	public int maxIndex = 4;
}
