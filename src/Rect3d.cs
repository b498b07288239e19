using UnityEngine;

/// <summary>
/// A box in space given by its eight corners.
/// </summary>
public class Rect3d
{
	public Vector3[] cornerVerts = new Vector3[8];
}
