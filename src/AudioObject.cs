/*
 * Value type pairing a clip's GameObject with its owner GameObject and a loop flag.
 */
using UnityEngine;

public struct AudioObject
{
	public GameObject clipObject;
	public GameObject owner;
	public bool		 isLoop;
}
