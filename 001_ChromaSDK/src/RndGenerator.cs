/*
 * Wraps System.Random, seeded explicitly or from the tick count, and maps its output to integer
 * and float ranges.
 */
using System;

public class RndGenerator
{
	public RndGenerator() 
	{
		SetSeed((uint)Environment.TickCount);
	}

	public RndGenerator(uint seed)
	{
		SetSeed(seed);
	}

	public void SetSeed(uint seed)
	{
        rndGenerator = new Random((int)seed);
    }

    Random rndGenerator;

    public int Random()
	{
        return rndGenerator.Next();
    }

	public int RangeI(int min, int max)
	{
		if(min == max)
		{
			return min;
		}

		// Yields min up to max minus 1. For example, RangeI(3, 7) is Next() % 4 + 3, which gives 3
		// to 6.
		return Random() % (max - min) + min;
	}

	public float Range(float min, float max)
	{
		if (min == max)
		{
			return min;
		}

		// Next() stays below int.MaxValue, so this ratio is at least 0 and below 1, which puts the
		// float from min up to max.
		double randomF = Random() / 2147483647.0;

		return (float)(randomF * (max - min) + min);
	}
}
