/*
 * Property attribute storing a path with full-path and refresh-if-missing flags, defaulting to an
 * empty path, false and true.
 */
using UnityEngine;

public class RecursiveResourceAttribute : PropertyAttribute
{
	public string _Path = string.Empty;
	public bool _RefreshIfMissing = true;
	public bool _FullPath = false;
	
	public RecursiveResourceAttribute() {
		
	}
	
	public RecursiveResourceAttribute(string path, bool fullPath = false,  bool refreshIfMissing = true) {
		_Path = path;
		_FullPath = fullPath;
		_RefreshIfMissing = refreshIfMissing;
	}
}
