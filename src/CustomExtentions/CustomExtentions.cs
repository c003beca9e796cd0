/*
 * Extension helpers: one starts a Spine skeleton animation either now or after a random delay, and
 * the others pick random items from arrays and lists or shuffle them in place. Shuffle works on a
 * copy from CopyList or CopyArray, then writes the shuffled order back into the original
 * collection.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Spine.Unity;

namespace CustomExtentions
{
	public static class SpineExtentions
	{
		/// <summary>
		/// Initializes an invalid skeleton before using its state. An empty clip1 does nothing.
		/// clip1 loops only when clip2 is empty; otherwise clip2 is queued on track 0 to loop after
		/// clip1 ends. For example, clip1 "A" with clip2 "" loops A, while "A" and "B" play A once
		/// and then loop B.
		/// </summary>
		public static void SetAnimation(this SkeletonAnimation anim, string clip1, string clip2 = "", bool delay = false, float from = 0, float to = 0)
		{
			if (anim != null)
			{
				if (!anim.valid)
				{
					anim.Initialize(false);
				}
				if (!delay)
				{
					if (clip1 != string.Empty)
					{
						anim.state.SetAnimation(0, clip1, clip2 == string.Empty);
						if (clip2 != string.Empty)
						{
							anim.state.AddAnimation(0, clip2, true, 0);
						}
					}
				}
				else
				{
					// The delay is a random float between from and to and ignores time scale. The
					// callback repeats the call without delay, and the from and to values play no
					// further part.
					DOVirtual.DelayedCall(UnityEngine.Random.Range(from, to), () => { anim.SetAnimation(clip1, clip2); }, true);
				}
			}
		}
	}

	public static class ArrayExtentions
	{
		/// <summary>
		/// Random.Range with ints excludes the upper bound, so the index runs from 0 to Length-1.
		/// Null and empty arrays both return null, which the class constraint allows.
		/// </summary>
		public static T GetRandomItem<T>(this T[] array) where T : class
		{
			if (array != null)
			{
				if (array.Length > 0)
				{
					return array[UnityEngine.Random.Range(0, array.Length)];
				}
			}
			return null;
		}

		public static T GetRandomItem<T>(this List<T> list) where T : class
		{
			if (list != null)
			{
				if (list.Count > 0)
				{
					return list[UnityEngine.Random.Range(0, list.Count)];
				}
			}
			return null;
		}

		/// <summary>
		/// Fisher-Yates shuffle: each pass swaps slot n-1 with a random slot in 0..n-1, then
		/// shrinks n. At n=1 slot 0 swaps with itself.
		/// </summary>
		public static void Shuffle<T>(this List<T> list)
		{
			int n = list.Count;
			List<T> copyList = CopyList(list);
			while (n>0)
			{
				int k = UnityEngine.Random.Range(0, n);
				T value = copyList[n-1];
				copyList[n-1] = copyList[k];
				copyList[k] = value;
				n--;
			}
			for (int i = 0; i < copyList.Count; i++)
			{
				list[i] = copyList[i];
			}
		}
		public static void Shuffle<T>(this T[] array)
		{
			int n = array.Length;
			T[] copyArray = CopyArray(array);
			while (n > 0)
			{
				int k = UnityEngine.Random.Range(0, n);
				T value = copyArray[n - 1];
				copyArray[n-1] = copyArray[k];
				copyArray[k] = value;
				n--;
			}
			copyArray.CopyTo(array, 0);
		}
		/// <summary>
		/// Shallow copy: element references are shared with the source.
		/// </summary>
		public static List<T> CopyList<T>(this List<T> list)
		{
			int count = list.Count;
			List<T> newList = new List<T>();
			for (int i = 0; i < count; i++)
			{
				newList.Add(list[i]);
			}
			return newList;
		}
		public static T[] CopyArray<T>(this T[] array)
		{
			int count = array.Length;
			T[] newArray = new T[count];
			for (int i = 0; i < count; i++)
			{
				newArray[i] = array[i];
			}
			return newArray;
		}
	}
}
