/*
 * Disables the scene's UI cameras while the debug console is visible and re-enables them when it
 * hides. The cameras are found and updated only on frames where the visibility changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class NGUIDebugConsoleHelper : MonoBehaviour
{
    private List<UICamera> _uiCameras = new List<UICamera>();
    private bool _lastDebugConsoleVisibleState = false;

    private void Update()
    {
        if (Opencoding.Console.DebugConsole.IsVisible != _lastDebugConsoleVisibleState)
        {
            // Find all UI cameras and enable / disable them according to debug console is visible or not.
            FindAllUICamerasInScene();
            for (int i = 0; i < _uiCameras.Count; ++i)
            {
                _uiCameras[i].enabled = !Opencoding.Console.DebugConsole.IsVisible;
            }
        }

        // The state is stored every frame, so the camera loop runs only on transitions.
        _lastDebugConsoleVisibleState = Opencoding.Console.DebugConsole.IsVisible;
    }

    private void FindAllUICamerasInScene()
    {
        // FindObjectsOfTypeAll also returns inactive objects, so the list is rebuilt on each
        // transition and cameras marked HideInHierarchy are left out.
        UICamera[] uiCameras = Resources.FindObjectsOfTypeAll<UICamera>();
        _uiCameras = new List<UICamera>();
        for (int i = 0; i < uiCameras.Length; ++i)
        {
            if (uiCameras[i].gameObject != null && uiCameras[i].hideFlags != HideFlags.HideInHierarchy)
                _uiCameras.Add(uiCameras[i]);
        }
    }
}
