/*
 * Finds a Unity shader by name, logging an error if absent.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class ReplayShaderInfo {
static Shader FetchShader(string name)
{
	Shader shader = Shader.Find(name);
	if (shader == null)
	{
		Debug.LogError("Can't find shader " + name + "!");
	}
	// Null is still returned when the shader is missing.
	return shader;
}
}
