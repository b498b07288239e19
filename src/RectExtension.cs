/*
 * Adds helpers to Unity's Rect: random points inside it, containment tests, scaling about the
 * centre, overlap, and conversion from a centre-and-size Vector4.
 */
using UnityEngine;

public static class RectExtension 
{
	public static Vector2 GetRandomPoint(this Rect rect)
	{
		return new Vector2(Random.Range(rect.xMin, rect.xMax),
		                   Random.Range(rect.yMin, rect.yMax));
	}

	public static Vector3 GetRandomPointVector3(this Rect rect)
	{
		return new Vector3(Random.Range(rect.xMin, rect.xMax),
		                   Random.Range(rect.yMin, rect.yMax),
		                   0);
	}

	/// <summary>
	/// Edges count as inside, so a rectangle contains itself.
	/// </summary>
	public static bool ContainsRect(this Rect rect1, Rect rect2)
	{
		if(rect1.xMin > rect2.xMin)
		{
			return false;
		}

		if(rect1.xMax < rect2.xMax)
		{
			return false;
		}
		
		if(rect1.yMin > rect2.yMin)
		{
			return false;
		}
		
		if(rect1.yMax < rect2.yMax)
		{
			return false;
		}
		
		return true;
	}

	public static bool ContainsRect(this Rect rect1, Rect3d rect2)
	{
		// Only x and y of each corner are tested; z is ignored.
		foreach(Vector3 point in rect2.cornerVerts)
		{
			if(rect1.xMin > point.x)
			{
				return false;
			}
			
			if(rect1.xMax < point.x)
			{
				return false;
			}
			
			if(rect1.yMin > point.y)
			{
				return false;
			}
			
			if(rect1.yMax < point.y)
			{
				return false;
			}
		}
		return true;
	}



	//Scales rectangle by a percentage from center
	public static Rect Scale(this Rect r, float xScale, float yScale) 
	{
		// Width 100 at xScale 0.5 becomes 50, and x moves right by 25 to keep the centre.
		float width = r.width * xScale;
		float height = r.height * yScale;
		return new Rect(r.x + (r.width - width) * 0.5f,
		                r.y + (r.height - height) * 0.5f,
		                width,
		                height);
	}


	public static Rect Intersect(this Rect r, Rect other) 
	{
		Rect leftMost    = (r.xMin < other.xMin) ? r : other;
		Rect rightMost   = (leftMost == r) ? other : r;
		Rect bottomMost  = (r.yMin < other.yMin) ? r : other;
		Rect topMost     = (bottomMost == r) ? other : r;
		
		// Rectangles that only touch at an edge fail the strict test and give an empty Rect at the
		// origin.
		if (leftMost.xMax > rightMost.xMin && bottomMost.yMax > topMost.yMin) 
		{
			float minX = rightMost.xMin;
			float maxX = Mathf.Min(leftMost.xMax, rightMost.xMax);
			float minY = topMost.yMin;
			float maxY = Mathf.Min(bottomMost.yMax, topMost.yMax);
			
			return Rect.MinMaxRect(minX, minY, maxX, maxY);
		} else {
			return new Rect(0,0,0,0);
		}
	}

	public static Rect FromNGUIVec4(Vector4 v)
	{
		// x,y are read as the centre and z,w as the size: (10,10,4,2) becomes a Rect at (8,9)
		// sized 4 by 2.
		return new Rect (v.x - v.z * .5f, v.y - v.w * .5f, v.z, v.w);
	}

	
}
