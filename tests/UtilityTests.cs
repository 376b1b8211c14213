/*
 * Checks utility code against fixed examples: FPMath angle wrapping, vector conversion and
 * exclusion sampling, seeded RndGenerator ranges, BiDictionary lookups with unique keys and
 * values, the snapshot-and-restore behaviour of serializable collections, and the segments FPDebug
 * draws. The FPDebug test subscribes to the static Debug.LineDrawn event and removes its handler
 * in finally, so no capture leaks into other tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using ZenteTec.Matrioska.Util;

public class UtilityTests
{
	[Fact]
	public void FPMath_angle_rules()
	{
		Assert.Equal(330f, FPMath.ClampAngle(-30f));
		Assert.Equal(5f, FPMath.ClampAngle(725f));
		Assert.Equal(0f, FPMath.ClampAngle(360f));
		// Left half mirrored onto the right half.
		Assert.Equal(60f, FPMath.ClampAngleTo180(120f));
		// 200 lies in the left half and mirrors to 180 minus 200, which is -20, or 340; 405 first
		// wraps to 45.
		Assert.Equal(340f, FPMath.ClampAngleTo180(200f));
		Assert.Equal(45f, FPMath.ClampAngleTo180(405f));
		Assert.Equal(-20f, FPMath.ClampAngle90_to_Negative90(200f));
		// The result is the clockwise turn from the first vector to the second: right to up is
		// 270, and right to down is 90.
		Assert.Equal(270f, FPMath.AbsoluteAngleBetweenTwoVectors(Vector2.right, Vector2.up), 3);
		Assert.Equal(90f, FPMath.AbsoluteAngleBetweenTwoVectors(Vector2.right, Vector2.down), 3);
	}

	[Fact]
	public void FPMath_vectors_and_angles_round_trip()
	{
		for (float a = 0f; a < 360f; a += 15f)
		{
			Vector2 v = FPMath.Vector2FromAngle(a);
			Assert.Equal(1f, v.magnitude, 4);
			Assert.Equal(a, FPMath.AngleFromVector2(v * 3f), 3);
		}
		Assert.Equal(270f, FPMath.AngleFromVector2(new Vector2(0f, -2f)), 3);
		// Positive angles turn counter-clockwise and keep the length: (2, 0) by 90 gives (0, 2),
		// and (1, 1) by -45 gives (√2, 0).
		Vector2 r = FPMath.RotateVector2(new Vector2(2f, 0f), 90f);
		Assert.Equal(0f, r.x, 4);
		Assert.Equal(2f, r.y, 4);
		r = FPMath.RotateVector2(new Vector2(1f, 1f), -45f);
		Assert.Equal(Mathf.Sqrt(2f), r.x, 4);
		Assert.Equal(0f, r.y, 4);
	}

	[Fact]
	public void FPMath_RandomRangeExcept_never_returns_the_excluded_value()
	{
		// The upper bound is exclusive, so 3 never appears, and 300 draws are enough to expect
		// both 0 and 2.
		var seen = new HashSet<int>();
		for (int i = 0; i < 300; i++)
			seen.Add(FPMath.RandomRangeExcept(0, 3, 1));
		Assert.Equal(new[] { 0, 2 }, seen.OrderBy(x => x));
	}

	[Fact]
	public void RndGenerator_ranges_and_seeds()
	{
		var g = new RndGenerator(42);
		var seen = new HashSet<int>();
		for (int i = 0; i < 500; i++)
		{
			// RangeI excludes its upper bound, so 3..7 yields 3 to 6; Range stays in [-1, 1); with
			// equal bounds both return that bound.
			seen.Add(g.RangeI(3, 7));
			float f = g.Range(-1f, 1f);
			Assert.True(f >= -1f && f < 1f);
		}
		Assert.Equal(new[] { 3, 4, 5, 6 }, seen.OrderBy(x => x));
		Assert.Equal(5, g.RangeI(5, 5));
		Assert.Equal(2.5f, g.Range(2.5f, 2.5f));

		var a = new RndGenerator(7);
		var b = new RndGenerator(99);
		b.SetSeed(7);
		var c = new RndGenerator(8);
		int[] sa = Enumerable.Range(0, 20).Select(i => a.RangeI(0, 1000)).ToArray();
		Assert.Equal(sa, Enumerable.Range(0, 20).Select(i => b.RangeI(0, 1000)).ToArray());
		Assert.NotEqual(sa, Enumerable.Range(0, 20).Select(i => c.RangeI(0, 1000)).ToArray());
	}

	[Fact]
	public void BiDictionary_maps_both_ways()
	{
		var d = new BiDictionary<int, string> { { 1, "a" }, { 2, "b" } };
		d[3] = "c";
		d["d"] = 4;
		string v;
		int k;
		Assert.Equal("c", d[3]);
		Assert.Equal(4, d["d"]);
		Assert.True(d.TryGetKey("b", out k) && k == 2);
		Assert.True(d.TryGetValue(1, out v) && v == "a");
		Assert.False(d.TryGetKey("z", out k));
		// A pair is held only when its key maps to that value.
		Assert.True(d.Contains(new KeyValuePair<int, string>(1, "a")) && !d.Contains(new KeyValuePair<int, string>(1, "b")));

		// Keys and values are both unique: a repeated one is refused.
		Assert.Throws<ArgumentException>(() => d.Add(1, "x"));
		Assert.Throws<ArgumentException>(() => d[2] = "y");

		Assert.True(d.Remove(1));
		Assert.False(d.ContainsValue("a"));
		Assert.True(d.Remove("b"));
		Assert.False(d.ContainsKey(2));
		// A pair is removed only while its key still maps to that value, and 3 maps to "c", not
		// "d"; after this only (4, "d") remains.
		Assert.False(d.Remove(new KeyValuePair<int, string>(3, "d")));
		Assert.True(d.Remove(new KeyValuePair<int, string>(3, "c")));
		Assert.False(d.ContainsValue("c"));
		Assert.False(d.Remove(9));
		Assert.Single(d);
		// The freed key and value can be used again.
		d.Add(1, "b");
		Assert.Equal(1, d["b"]);
	}

	[Fact]
	public void Serializable_collections_round_trip()
	{
		var bi = new SerializableBiDictionary<int, string> { { 1, "a" }, { 2, "b" } };
		// OnBeforeSerialize snapshots the contents, and OnAfterDeserialize rebuilds from that
		// snapshot, discarding the removal of 1 and the addition of 3 made in between.
		bi.OnBeforeSerialize();
		bi.Remove(1);
		bi.Add(3, "c");
		bi.OnAfterDeserialize();
		Assert.Equal(new[] { 1, 2 }, bi.Keys.OrderBy(x => x));
		Assert.Equal(1, bi["a"]);
		Assert.False(bi.ContainsValue("c"));

		// Null values survive the round trip in the dictionary, but the hash set drops its null
		// element.
		var dict = new SerializableDictionary<string, string> { { "k", null }, { "j", "v" } };
		dict.OnBeforeSerialize();
		dict.Clear();
		dict.OnAfterDeserialize();
		Assert.Equal(2, dict.Count);
		Assert.Null(dict["k"]);
		Assert.Equal("v", dict["j"]);

		var set = new SerializableHashSet<string> { "x", null, "y" };
		set.OnBeforeSerialize();
		set.OnAfterDeserialize();
		Assert.Equal(new[] { "x", "y" }, set.OrderBy(x => x));

		// Nothing saved yet: loading leaves the collection empty.
		var fresh = new SerializableBiDictionary<int, string> { { 5, "e" } };
		fresh.OnAfterDeserialize();
		Assert.Empty(fresh);
	}

	[Fact]
	public void FPDebug_draws_a_plus_and_arrows_whose_head_strokes_turn_back_20_degrees()
	{
		var lines = new List<(Vector3 from, Vector3 to, Color color)>();
		Action<Vector3, Vector3, Color> seen = (a, b, c) => lines.Add((a, b, c));
		Debug.LineDrawn += seen;
		try
		{
			// DrawPoint draws a vertical and then a horizontal segment, each reaching size from
			// the centre: size 3 around (10, 20) spans y 17..23 and x 7..13.
			FPDebug.DrawPoint(new Vector3(10f, 20f, 0f), 3f, Color.red, 1f);
			Assert.Equal(new[] { (new Vector3(10f, 17f, 0f), new Vector3(10f, 23f, 0f), Color.red), (new Vector3(7f, 20f, 0f), new Vector3(13f, 20f, 0f), Color.red) }, lines);

			Vector3 start = new Vector3(0f, 0f, 0f), end = new Vector3(100f, 0f, 0f);
			foreach (bool gizmo in new[] { false, true })
			{
				lines.Clear();
				// Both arrow methods emit the shaft first and then four head strokes from the tip,
				// each as long as the head size of 10.
				if (gizmo) FPDebug.DrawGizmoArrow(start, end, Color.green, 10f);
				else FPDebug.DrawArrow(start, end, Color.green, 1f, 10f);
				Assert.Equal(5, lines.Count);
				Assert.Equal((start, end, Color.green), lines[0]);
				foreach (var head in lines.Skip(1))
				{
					Assert.Equal(end, head.from);
					Assert.Equal(Color.green, head.color);
					Assert.Equal(10f, (head.to - end).magnitude, 3);
					Assert.Equal(20f, Vector3.Angle(head.to - end, start - end), 2);
				}
			}
		}
		finally { Debug.LineDrawn -= seen; }
	}
}
