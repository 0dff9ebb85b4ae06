// Stand-in for the camera-path animator plug-in's path (written from its callers): the path's control
// points are its child transforms, in order; target, when set, is what a camera on the path looks at.
using System.Collections.Generic;
using UnityEngine;

public class CameraPathBezier : MonoBehaviour
{
	public Transform target;

	// The point at t (0 to 1) on the Bezier curve of the control points (de Casteljau); the path's own
	// position when it has none.
	public Vector3 GetPathPosition(float t)
	{
		List<Vector3> p = new List<Vector3>();
		for (int i = 0; i < transform.childCount; ++i) p.Add(transform.GetChild(i).position);
		if (p.Count == 0) return transform.position;
		for (int n = p.Count - 1; n > 0; --n)
		{
			for (int i = 0; i < n; ++i) p[i] = Vector3.Lerp(p[i], p[i + 1], t);
		}
		return p[0];
	}
}
