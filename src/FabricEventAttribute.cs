/*
 * Member-free PropertyAttribute that can tag serialized fields in Unity.
 */
using UnityEngine;

public class FabricEventAttribute : PropertyAttribute
{
    public FabricEventAttribute()
    {
    }
}
