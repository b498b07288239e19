/*
 * Abstract handle on a ManagedAsset, carrying its load method and queue name; subclasses receive
 * the loaded object through AssetLoaded.
 */
using System;
using UnityEngine;

public abstract class AssetRef : IDisposable
{
	public abstract string Name { get; }

	protected AssetRef()
	{
	}
		
	public ManagedAsset ManagedAsset { get; protected set; }
	public LoadMethod LoadMethod { get; protected set; }
	public string QueueName { get; protected set; }

	public abstract void AssetLoaded(UnityEngine.Object asset);
	public abstract void Dispose();
}
