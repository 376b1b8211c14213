// Stand-in for PigeonCoopToolkit.Effects.Trails TrailRenderer_Base, SmokeTrail and TrailData (Pigeon Coop
// trails): the trail components keep their settings (TrailData.ColorOverLife) and their enabled flag, and draw
// nothing.
using System;
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
	[Serializable]
	public class TrailData
	{
		public Gradient ColorOverLife = new Gradient();
	}

	public abstract class TrailRenderer_Base : MonoBehaviour
	{
		public TrailData TrailData = new TrailData();
	}

	public class SmokeTrail : TrailRenderer_Base { }
}
