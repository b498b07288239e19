/*
 * Shares one loaded resource among the AssetRefs for the same ManagedAsset. The first ref either
 * loads it at once with Resources.Load or queues it with ManagedAssets, whose later call to Load
 * starts a coroutine. When loading ends, every registered ref gets the object through AssetLoaded.
 * Removing the last ref unloads the object, or during a load flags the coroutine to unload it when
 * it arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadedManagedAsset
{
	public enum LoadingState
	{
		NotLoaded,
		Queued,
		Loading,
		Loaded,
	}

	/// <summary>
	/// When this count reaches zero, RemoveAssetRef releases the asset.
	/// </summary>
	private readonly List<AssetRef> _assetRefs = new List<AssetRef>();
	
	/// <summary>
	/// LoadAssetAsync reads this once the request completes; if it is set, the result is unloaded
	/// instead of handed out.
	/// </summary>
	private bool _abortLoading;

	public LoadedManagedAsset(AssetRef assetRef)
	{
		State = LoadingState.NotLoaded;

		LoadMethod = assetRef.LoadMethod;
		ManagedAsset = assetRef.ManagedAsset;

		AddAssetRef(assetRef);
	}

	public ManagedAsset ManagedAsset { get; private set; }
	public UnityEngine.Object Object { get; private set; }
	public IList<AssetRef> AssetRefs { get { return _assetRefs.AsReadOnly(); } }
	public LoadingState State { get; private set; }
	public LoadMethod LoadMethod { get; private set; }

	public void AddAssetRef(AssetRef assetRef)
	{
        // Equals also compares asset type, so a ref to the same path with a different type throws.
        if (!ManagedAsset.Equals(assetRef.ManagedAsset))
			throw new InvalidOperationException(string.Format("Asset managed by AssetRef '{0}' doesn't match the original asset", assetRef.Name));

		_assetRefs.Add(assetRef);
		// A ref wants the asset again, so a load flagged to abort hands it out after all.
		_abortLoading = false;

		switch (State)
		{
		case LoadingState.NotLoaded:
            {
				switch (assetRef.LoadMethod)
				{
				case LoadMethod.Synchronous:
					LoadAssetSyncronously();
					break;
				case LoadMethod.Asynchronous:
				default:
					State = LoadingState.Queued;

					// Equal queue names hash to the same key.
					ManagedAssets.EnqueueLoading(assetRef.QueueName.GetHashCode(), this);
					break;
				}
			}
			break;
			
		case LoadingState.Queued:
			break;
			
		case LoadingState.Loading:
			break;
			
		case LoadingState.Loaded:
			break;
		}
	}

	public void RemoveAssetRef(AssetRef assetRef)
	{
		if (!_assetRefs.Remove(assetRef))
			throw new InvalidOperationException(string.Format("Tried to remove the AssetRef '{0}' that hadn't been added", assetRef.Name));

		// A Queued asset just returns to NotLoaded; a Loading one can't be stopped, so it is
		// flagged instead.
		if (_assetRefs.Count == 0)
		{
			switch (State)
			{
			case LoadingState.NotLoaded:
				throw new InvalidOperationException("Removed an asset ref when the asset wasn't loaded");

			case LoadingState.Queued:
				State = LoadingState.NotLoaded;
				break;
				
			case LoadingState.Loading:
                _abortLoading = true;
				break;
				
			case LoadingState.Loaded:
				UnloadAsset();
				break;
			}
		}
	}

    private void UnloadAsset()
    {
        if (Object != null)
        {
            Resources.UnloadAsset(Object);
            Object = null;
        }

        State = LoadingState.NotLoaded;
    }

	private void LoadAssetSyncronously()
	{
		Object = Resources.Load(ManagedAsset.Path, ManagedAsset.Type);

		State = LoadingState.Loaded;

		OnAssetLoaded();
	}

	private IEnumerator LoadAssetAsync()
	{
		// Low priority gives background loading less time per frame, favouring frame rate over
		// load speed.
		Application.backgroundLoadingPriority = ThreadPriority.Low;

		ResourceRequest resourceRequest = Resources.LoadAsync(ManagedAsset.Path);

		yield return resourceRequest;

		Object = resourceRequest.asset;

        if (_abortLoading)
        {
            UnloadAsset();
            yield break;
        }

		OnAssetLoaded();
	}

	private void OnAssetLoaded()
	{
		State = LoadingState.Loaded;

		foreach (AssetRef assetRef in _assetRefs)
			assetRef.AssetLoaded(Object);
	}

	public void Load()
	{
		// Setting Loading before the coroutine starts makes RemoveAssetRef flag an abort rather
		// than reset to NotLoaded.
		if (State != LoadingState.Queued)
			throw new InvalidOperationException(string.Format("Can't load asset {0} as it's state is {1} rather than 'Queued'.", ManagedAsset, State));

		if (LoadMethod == LoadMethod.Asynchronous)
		{
			State = LoadingState.Loading;
            DefferredCallbackManager.RunCoroutine(LoadAssetAsync());
		}
    }
}
