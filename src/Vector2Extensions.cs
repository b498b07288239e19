/*
 * Picks a random float between a Vector2's x and y components.
 */
using System;
using UnityEngine;

public static class Vector2Extensions
{
    public static float RandomFloat(this Vector2 range)
    {
        return UnityEngine.Random.Range( range.x, range.y );
    }
}
