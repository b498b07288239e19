/*
 * Lazily created singleton that shows an on-screen frame rate display. Turning it on creates a
 * GameObject carrying FrameRateDisplay; turning it off destroys that object immediately.
 */
using UnityEngine;

public class FrameRate
{
    private bool _showFrameRate = false;
    private GameObject _frameRateObj = null;

    private static FrameRate _instance = null;
    public static FrameRate Instance
    {
        get
        {
            if (_instance == null)
                _instance = new FrameRate();

            return _instance;
        }
    }

    private FrameRate()
    {
        _showFrameRate = false;
        _frameRateObj = null;
    }

    public bool ShowFrameRate
    {
        get { return _showFrameRate; }
        // The setter discards its value, so ToggleDisplay is the only way the flag changes.
        set { }
    }

    public void ToggleDisplay()
    {
        _showFrameRate = !_showFrameRate;
        if (_showFrameRate)
            _frameRateObj = new GameObject("_FrameRateDisplay", typeof(FrameRateDisplay));
        else
            GameObject.DestroyImmediate(_frameRateObj);
    }
}
