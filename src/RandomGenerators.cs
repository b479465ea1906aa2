/*
 * Random helpers that share one System.Random instance. Callers can replace it through
 * MultipurposeRandomGenerator, for example with a seeded one.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

public static class RandomGenerators  
{
	private static System.Random _multipurposeRandomGenerator = new System.Random();
	public static System.Random MultipurposeRandomGenerator
	{
		get
		{
			return _multipurposeRandomGenerator;
		}
		set
		{
			_multipurposeRandomGenerator = value;
		}
	}	
	
	/// <summary>
	/// Reversed bounds are swapped first. The NextDouble value in [0,1) is then scaled, so bounds 5
	/// and 2 give values from 2 up to just below 5.
	/// </summary>
	public static float GetRandomFloat(float lowerBound, float upperBound)
	{
		if (lowerBound > upperBound)
		{
			float originalLowerBound = lowerBound;
			lowerBound = upperBound;
			upperBound = originalLowerBound;
		}
		return ((upperBound - lowerBound) * (float)MultipurposeRandomGenerator.NextDouble()) + lowerBound;
	}
	
	/// <summary>
	/// Returns requestetNumberOfIndexes distinct indexes in 0..arrayCount-1 and throws when more
	/// are asked for than exist. A repeated draw takes the next free index above it, otherwise the
	/// lowest free one below. For example, with a count of 3 and 1 already taken, drawing 1 again
	/// adds 2.
	/// </summary>
	public static List<int> GetRandomListOfNonrepeatingIndexes(int arrayCount, int requestetNumberOfIndexes)
	{
		if (arrayCount < requestetNumberOfIndexes)
			throw new Exception ("Array count must be >= than requestetNumberOfIndexes");
		List<int> indexes = new List<int>();
		
		for(int i2 = 0; i2 < requestetNumberOfIndexes; i2++)
		{
			int index = MultipurposeRandomGenerator.Next(0, arrayCount);
			if (!indexes.Contains(index))
			{
				indexes.Add(index);	
			}
			else
			{
				bool added = false;
				for (int i3 = index; i3 < arrayCount; i3++)
				{
					if (!indexes.Contains(i3))
					{
						indexes.Add(i3);	
						added = true;
						break;
						
					}
				}
				if (!added)
				{
					for (int i3 = 0; i3 < index; i3++)
					{
						if (!indexes.Contains(i3))
						{
							indexes.Add(i3);	
							break;
						
						}	
					}
				}
			}
		}
		return indexes;
	}
}
