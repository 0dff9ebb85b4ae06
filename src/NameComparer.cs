/*
 * Orders GameObjects by name using string.CompareTo. Null objects sort before non-null ones, and
 * two nulls count as equal.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;


public class NameComparer : IComparer<GameObject>
{
    public int Compare(GameObject x, GameObject y)
    {
        // Unity's overloaded == also treats a destroyed GameObject as null here.
        if (x == null)
        {
            if (y == null)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
        else
        {
            if (y == null)
            {
                return 1;
            }
            else
            {
                return x.name.CompareTo(y.name);
            }
        }
    }

}
