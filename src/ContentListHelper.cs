using System;
using System.Collections;
using UnityEngine;

// Fills a grid with one clone of a prefab per item.
public class ContentListHelper
{
	// Removes the grid's items: destroyed, or only hidden when destroy is false.
	public static void ClearAll(UIGrid grid, bool destroy)
	{
		Transform t = grid.transform;
		for (int i = t.childCount - 1; i >= 0; i--)
		{
			GameObject child = t.GetChild(i).gameObject;
			if (destroy)
			{
				NGUITools.Destroy(child);
			}
			else
			{
				child.SetActive(false);
			}
		}
	}

	// Clones the prefab under the grid count times on the owner's coroutine and hands each clone's TItem,
	// the data and its index to setData; oneByFrame makes one clone a frame.
	public static void CloneEnumerator<TItem, TData, TIndex>(Action<TItem, TData, TIndex> setData, TData data, MonoBehaviour owner, GameObject prefab, UIGrid grid, int count, bool oneByFrame) where TItem : Component
	{
		owner.StartCoroutine(Clone(setData, data, prefab, grid, count, oneByFrame));
	}

	static IEnumerator Clone<TItem, TData, TIndex>(Action<TItem, TData, TIndex> setData, TData data, GameObject prefab, UIGrid grid, int count, bool oneByFrame) where TItem : Component
	{
		for (int i = 0; i < count; i++)
		{
			GameObject go = NGUITools.AddChild(grid.gameObject, prefab);
			go.SetActive(true);
			setData(go.GetComponent<TItem>(), data, (TIndex)(object)i);
			if (oneByFrame)
			{
				yield return null;
			}
		}
		grid.repositionNow = true;
	}
}
