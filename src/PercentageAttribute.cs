/*
 * Property attribute holding a _min and _max range, 0 and 100 by default.
 */
using UnityEngine;

public class PercentageAttribute : PropertyAttribute
{
	public float _min = 0f;
	public float _max;
	
	public PercentageAttribute() {
		this._min = 0f;
		this._max = 100f;
	}
	
	public PercentageAttribute(float min, float max) {
		this._min = min;
		this._max = max;
	}
}
