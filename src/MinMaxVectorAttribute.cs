/*
 * Property attribute holding a _min and _max, 0 and 100 unless given.
 */
using UnityEngine;

public class MinMaxVectorAttribute : PropertyAttribute
{
	public float _min = 0f;
	public float _max;
	
	public MinMaxVectorAttribute() {
		this._min = 0f;
		this._max = 100f;
	}
	
	public MinMaxVectorAttribute(float min, float max) {
		this._min = min;
		this._max = max;
	}
}
