using System;
using System.Collections.Generic;

/// <summary>
/// Helpers that grow and shrink plain arrays by replacing them with new ones. A null array counts as empty.
/// </summary>
public static class ArraysUtil
{
	/// <summary>
	/// Appends the item to the end of the array.
	/// </summary>
	public static void Add<T>(ref T[] array, T item)
	{
		Array.Resize(ref array, array == null ? 1 : array.Length + 1);
		array[array.Length - 1] = item;
	}

	public static bool Contains<T>(T[] array, T item)
	{
		return IndexOf(array, item) >= 0;
	}

	/// <summary>
	/// Index of the first element equal to the item, or -1.
	/// </summary>
	public static int IndexOf<T>(T[] array, T item)
	{
		return array == null ? -1 : Array.IndexOf(array, item);
	}

	/// <summary>
	/// Removes the first element equal to the item. Returns false when there is none.
	/// </summary>
	public static bool Remove<T>(ref T[] array, T item)
	{
		int index = IndexOf(array, item);
		if (index < 0) return false;

		RemoveAt(ref array, index);
		return true;
	}

	/// <summary>
	/// Removes the element at the index; an index outside the array throws ArgumentOutOfRangeException.
	/// </summary>
	public static void RemoveAt<T>(ref T[] array, int index)
	{
		List<T> list = new List<T>(array ?? new T[0]);
		list.RemoveAt(index);
		array = list.ToArray();
	}
}
