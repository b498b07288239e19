using UnityEngine;

/// <summary>
/// Base of the settings assets that A/B tests may tweak. Each one, when loaded, hands itself to
/// ConfigDiffSystem, which applies the tweaks named after the asset.
/// </summary>
public class ConfigDiffObject : ScriptableObject
{
	protected virtual void OnEnable()
	{
		ConfigDiffSystem.Instance.Register(this);
	}
}
