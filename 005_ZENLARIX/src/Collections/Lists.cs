using System;
using System.Collections;
using System.Collections.Generic;

namespace ZENLARIX.Collections
{
	public static class Lists
	{
		/// <summary>
		/// Reverse the specified vector.
		/// </summary>
		/// <param name="list"></param>
		public static void Reverse(IList list)
		{
			// The middle element of an odd-length list stays in place; empty and one-element lists
			// are unchanged.
			for (int i = 0, j = list.Count - 1; i < j; i++, j--)
			{
				//Swap
				object temp = list[i];
				list[i] = list[j];
				list[j] = temp;
			}
		}

		/// <summary>
		/// Sort the vector using insertion sort method.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="list"></param>
		/// <param name="comparison"></param>
		public static void InsertionSort<T>(IList<T> list, Comparison<T> comparison)
		{
			for (int i = 1; i < list.Count; i++)
			{
				T t = list[i];
				int j;
				// The comparison must be strictly greater than zero, so equal elements keep their
				// order and the sort is stable.
				for (j = i - 1; j >= 0 && comparison(list[j], t) > 0; j--)
				{
					list[j + 1] = list[j];
				}
				list[j + 1] = t;
			}
		}

		/// <summary>
		/// Sort the vector using bubble sort method.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="list"></param>
		/// <param name="comparison"></param>
		public static void BubbleSort<T>(IList<T> list, Comparison<T> comparison)
		{
			for (int i = list.Count - 1; i > 0; i--)
			{
				for (int j = 0; j < i; j++)
				{
					T t1 = list[j];
					T t2 = list[j + 1];
					// Each pass moves the largest remaining element to index i; only greater-than
					// swaps happen, so equal elements stay in order.
					if (comparison(t1, t2) > 0)
					{
						list[j] = t2;
						list[j + 1] = t1;
					}
				}
			}
		}
	}
}
