using UnityEngine;

/// <summary>
/// Runs in the editor as well as in play mode.
/// </summary>
[ExecuteInEditMode]
public class SetMaterialAlphaFromUIWidget : MonoBehaviour 
{
	public Material _Material;
	
	private UIWidget _uiWidget;
	
	/// <summary>
	/// Start and Update do nothing at present.
	/// </summary>
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	public void Update () 
	{
		if(_Material)
		{
		}
	}
}
