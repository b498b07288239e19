/*
 * Uses reflection to set the private static _instance field of Fabric's EventManager to null.
 */
using UnityEngine;
using System.Reflection;
using Fabric;

public class FabricUtils
{
	public FabricUtils()
	{
	}

    public static void ClearFabricEventManagerInstance()
    {
        var fi = typeof( EventManager ).GetField( "_instance", BindingFlags.NonPublic | BindingFlags.Static );
        fi.SetValue( null, null );
    }
}
