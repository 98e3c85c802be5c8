using System.Collections;
using UnityEngine;

// Sorts the hits of Physics.RaycastAll, nearest first.
public class RaycastSorter : IComparer
{
	public int Compare(object a, object b)
	{
		return ((RaycastHit)a).distance.CompareTo(((RaycastHit)b).distance);
	}
}
