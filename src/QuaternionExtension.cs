/*
 * Rotates Unity's unit forward, up and right vectors by a quaternion to get its local axes.
 */
using UnityEngine;

public static class QuaternionExtension
{
	public static Vector3 forward(this Quaternion q)
	{
        return q * Vector3.forward;
	}

	public static Vector3 up(this Quaternion q)
	{
        return q * Vector3.up;
	}

	public static Vector3 right(this Quaternion q)
	{
        return q * Vector3.right;
	}
}
