/*
 * Fires when a touch begins or the left mouse button is pressed over this object's collider. It
 * checks by casting a ray from the main camera through that screen point, out to 10000 units.
 */
using UnityEngine;

public class TouchTrigger : EventTrigger 
{
	// Update is called once per frame
	void Update () 
	{
		// Check for touches or clicks
		if(Input.touchCount > 0)
		{
			// Only touches[0] is tested, so other fingers are ignored.
			Touch firstTouch = Input.touches[0];
			
			if(firstTouch.phase == TouchPhase.Began)
			{
				TestRayCollision(firstTouch.position);
			}
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			TestRayCollision(Input.mousePosition);
		}
	}
	
	void TestRayCollision(Vector3 position)
	{
		Ray ray = Camera.main.ScreenPointToRay(position);
		RaycastHit hit = new RaycastHit();
		// Collider.Raycast tests only this object's collider, so other colliders in front of it do
		// not block the hit.
		if(collider.Raycast(ray, out hit, 10000f))
		{
			TriggerEvent();
		}
	}
}
