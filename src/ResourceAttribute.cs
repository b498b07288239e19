/*
 * Property attribute carrying a path, a resource path and type, optional filter and
 * changed-callback names, and two flags; each shorter constructor chains down to the full one.
 */
using UnityEngine;

public class ResourceAttribute : PropertyAttribute
{
	public string _Path = string.Empty;
	public string _ResourcePath = string.Empty;
	public System.Type _ResourceType;
	public string _FilterFunction = null;
	public bool _CanBeNull = false;
	public string _ChangedCallback = null;
	public bool _RefreshIfMissing = true;
	
	public ResourceAttribute() {
		
	}
	
	/// <summary>
	/// Chains on with no filter function name.
	/// </summary>
	public ResourceAttribute(string path, string resourcePath, System.Type resourceType) : this(path, resourcePath, resourceType, null) {
		
	}
	
	/// <summary>
	/// Defaults to not allowing null and to refresh-if-missing on.
	/// </summary>
	public ResourceAttribute(string path, string resourcePath, System.Type resourceType, string filterFunction) : this(path, resourcePath, resourceType, filterFunction, false, true) {
		
	}

	/// <summary>
	/// Adds no changed callback, passing the other arguments through in order.
	/// </summary>
	public ResourceAttribute(string path, string resourcePath, System.Type resourceType, string filterFunction, bool canBeNull, bool refreshIfMissing) : this(path, resourcePath, resourceType, filterFunction, canBeNull, null, refreshIfMissing) { 
		
	}
	
	public ResourceAttribute(string path, string resourcePath, System.Type resourceType, string filterFunction, bool canBeNull, string changedCallback, bool refreshIfMissing) {
		_Path = path;
		_ResourcePath = resourcePath;
		_ResourceType = resourceType;
		_FilterFunction = filterFunction;
		_CanBeNull = canBeNull;
		_ChangedCallback = changedCallback;
		_RefreshIfMissing = refreshIfMissing;
	}
}
