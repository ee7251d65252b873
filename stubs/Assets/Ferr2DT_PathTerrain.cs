// Stand-in for the Ferr2D terrain asset: a path of points; Build keeps the path it was built from
// (the real asset makes a mesh from it).
using System.Collections.Generic;
using UnityEngine;

public class Ferr2D_Path : MonoBehaviour
{
	public List<Vector2> pathVerts = new List<Vector2>();
	public bool closed;
}

public class Ferr2DT_PathTerrain : MonoBehaviour
{
	Ferr2D_Path path;
	/// <summary>The path points as they stood at the last Build.</summary>
	public List<Vector2> built = new List<Vector2>();
	public int builds;

	public Ferr2D_Path Path => path != null ? path : path = GetComponent<Ferr2D_Path>() ?? gameObject.AddComponent<Ferr2D_Path>();
	public void ClearPoints() => Path.pathVerts.Clear();
	public void AddPoint(Vector2 p, int at = -1)
	{
		if (at < 0 || at > Path.pathVerts.Count) Path.pathVerts.Add(p); else Path.pathVerts.Insert(at, p);
	}
	public void Build(bool full) { built = new List<Vector2>(Path.pathVerts); builds++; }
}
