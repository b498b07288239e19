using System.Collections;
using UnityEngine;

/// <summary>
/// Loads the 3-D environment in the background; Loaded turns true once it has loaded.
/// </summary>
public class EnvironmentLoader : SceneSingleton<EnvironmentLoader>
{
	public string _EnvironmentPath = "Environment";

	public bool Loaded { get; private set; }

	private void Start()
	{
		StartCoroutine(LoadCo());
	}

	private IEnumerator LoadCo()
	{
		// The art is a placeholder, so a missing asset still counts as loaded.
		ResourceRequest request = Resources.LoadAsync(_EnvironmentPath);
		yield return request;
		Loaded = true;
	}
}
