/*
 * Set writes the global Time.timeScale; the fixedDeltaTime at startup is kept in a static field.
 */
using UnityEngine;

public class SlowMotion : MonoBehaviour 
{
	static float intialFixedTimestep = Time.fixedDeltaTime;

	public SlowMotion()
	{
	}

	public static void Set(float s)
	{
		Time.timeScale = s;
	}
}
