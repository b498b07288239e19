/*
 * Property attribute storing one path, empty when built without arguments.
 */
using UnityEngine;

public class SceneAttribute : PropertyAttribute
{
	public string _Path = string.Empty;
	
	public SceneAttribute() {
		
	}
	
	public SceneAttribute(string path) {
		_Path = path;
	}
}
