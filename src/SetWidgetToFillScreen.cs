/*
 * Each frame, even in the editor, centres the widget and scales it past the screen. With fixedSize
 * 320 and height 640, scale is 1, so width 1136 gives 1236.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetWidgetToFillScreen : MonoBehaviour 
{
	private UIWidget _uiWidget;

	private float scale = 1.0f;

	void Start () 
	{
		_uiWidget = GetComponent<UIWidget>();
		UIRoot uiRoot = NGUITools.FindInParents<UIRoot>(gameObject);
		scale = (float)uiRoot.fixedSize*2 / Screen.height;
	}
	
	// Update is called once per frame
	public void Update () 
	{
		_uiWidget.cachedTransform.localPosition = Vector3.zero;
		_uiWidget.cachedTransform.localScale = new Vector3(Screen.width*scale+100, Screen.height*scale+100, 1);
	}
}
