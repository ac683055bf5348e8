/*
 * Returns a random number drawn from one of several ranges. A single range is sampled directly.
 * With more than one, a range is picked with odds proportional to its Weight, and then a value is
 * drawn inside it with UnityEngine.Random.Range.
 */
using System;
using UnityEngine;
public static class RandomRange
{
	public static int Range(params IntRange[] ranges)
	{
		if (ranges.Length == 0)
		{
			throw new ArgumentException("At least one range must be included.");
		}
		if (ranges.Length == 1)
		{
			// The integer overload of Random.Range excludes Max, so the result runs from Min to
			// Max-1.
			return UnityEngine.Random.Range((ranges[0]).Min, (ranges[0]).Max);
		}
		// Total weight, so each range's Weight can be turned into a share of 1.
		float num = 0f;
		for (int i = 0; i < ranges.Length; i++)
		{
			num += (ranges[i]).Weight;
		}
		float value = UnityEngine.Random.value;
		float num2 = 0f;
		int num3 = ranges.Length - 1;
		// Running cumulative share: with weights 1 and 3, the first range wins when value <= 0.25.
		// The last range is never tested and takes whatever is left over.
		for (int i = 0; i < num3; i++)
		{
			num2 += (ranges[i]).Weight / num;
			if (num2 >= value)
			{
				return UnityEngine.Random.Range((ranges[i]).Min, (ranges[i]).Max);
			}
		}
		return UnityEngine.Random.Range((ranges[num3]).Min, (ranges[num3]).Max);
	}
	public static float Range(params FloatRange[] ranges)
	{
		if (ranges.Length == 0)
		{
			throw new ArgumentException("At least one range must be included.");
		}
		if (ranges.Length == 1)
		{
			return UnityEngine.Random.Range((ranges[0]).Max, (ranges[0]).Min);
		}
		float num = 0f;
		for (int i = 0; i < ranges.Length; i++)
		{
			num += (ranges[i]).Weight;
		}
		// Same weighted pick as the integer overload, using float ranges.
		float value = UnityEngine.Random.value;
		float num2 = 0f;
		int num3 = ranges.Length - 1;
		for (int i = 0; i < num3; i++)
		{
			num2 += (ranges[i]).Weight / num;
			if (num2 >= value)
			{
				return UnityEngine.Random.Range((ranges[i]).Max, (ranges[i]).Min);
			}
		}
		return UnityEngine.Random.Range((ranges[num3]).Max, (ranges[num3]).Min);
	}
}
