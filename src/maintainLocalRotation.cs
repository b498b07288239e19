using UnityEngine;

public class maintainLocalRotation : MonoBehaviour {
    private Vector3 currentLocalRotation;

    void Awake() {
        // Captures world rotation once and reapplies it every LateUpdate, so parent rotation never
        // turns this object.
        currentLocalRotation = transform.eulerAngles;
        DoIt();
    }

    private void DoIt ()
    {
            transform.eulerAngles = currentLocalRotation;
    }

    void LateUpdate() {
        DoIt();
    }
}
