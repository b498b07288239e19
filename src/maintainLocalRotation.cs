/*
 * Records the world euler rotation at Awake and reapplies it every LateUpdate, keeping the
 * starting world orientation under rotating parents.
 */
using UnityEngine;

public class maintainLocalRotation : MonoBehaviour {
    private Vector3 worldRotation;

    void Awake() {
        worldRotation = transform.eulerAngles;
        ApplyWorldRotation();
    }

    private void ApplyWorldRotation ()
    {
            transform.eulerAngles = worldRotation;
    }

    void LateUpdate() {
        ApplyWorldRotation();
    }
}
