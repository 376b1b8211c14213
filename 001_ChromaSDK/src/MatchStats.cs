/*
 * Holds no data; GameManager's Start creates one when none exists.
 */
using UnityEngine;

public class MatchStats {
	public MatchStats ()
	{
	}
}
