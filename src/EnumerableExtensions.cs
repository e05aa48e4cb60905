using System;
using System.Collections.Generic;

namespace TimeManagerEngine
{
	// Small helpers on sequences.
	public static class EnumerableExtensions
	{
		// Calls action on every element.
		public static void Do<T>(this IEnumerable<T> source, Action<T> action)
		{
			foreach (var item in source)
			{
				action(item);
			}
		}

		// Sorts by insertion: an element goes before the first one it is before; equal elements keep their order.
		public static IEnumerable<T> SortBy<T>(this IEnumerable<T> source, Func<T, T, bool> isBefore)
		{
			var sorted = new List<T>();
			foreach (var item in source)
			{
				int index = sorted.FindIndex(other => isBefore(item, other));
				if (index < 0)
				{
					sorted.Add(item);
				}
				else
				{
					sorted.Insert(index, item);
				}
			}
			return sorted;
		}

		public static T RandomElement<T>(this IList<T> source)
		{
			return source[UnityEngine.Random.Range(0, source.Count)];
		}
	}
}
