using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Loading queues for asynchronously loaded managed assets: each queue loads one asset at a time,
/// starting the next once the one before has loaded. Assets that left the Queued state while
/// waiting (their refs were removed) are skipped.
/// </summary>
public static class ManagedAssets
{
	private static readonly Dictionary<int, Queue<LoadedManagedAsset>> _queues = new Dictionary<int, Queue<LoadedManagedAsset>>();
	// The object running the queues; when it has gone (a new scene), so have their coroutines.
	private static DefferredCallbackManager _runner;

	public static void EnqueueLoading(int queueId, LoadedManagedAsset asset)
	{
		if (_runner == null)
		{
			_queues.Clear();
			_runner = LazilyCreatedSceneSingleton<DefferredCallbackManager>.Instance;
		}

		Queue<LoadedManagedAsset> queue;
		if (_queues.TryGetValue(queueId, out queue))
		{
			queue.Enqueue(asset);
			return;
		}

		queue = new Queue<LoadedManagedAsset>();
		queue.Enqueue(asset);
		_queues[queueId] = queue;
		DefferredCallbackManager.RunCoroutine(LoadQueue(queueId, queue));
	}

	static IEnumerator LoadQueue(int queueId, Queue<LoadedManagedAsset> queue)
	{
		while (queue.Count > 0)
		{
			LoadedManagedAsset asset = queue.Dequeue();
			if (asset.State != LoadedManagedAsset.LoadingState.Queued)
			{
				continue;
			}

			asset.Load();
			while (asset.State == LoadedManagedAsset.LoadingState.Loading)
			{
				yield return null;
			}
		}
		_queues.Remove(queueId);
	}
}
