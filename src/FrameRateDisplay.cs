/*
 * Measures the instantaneous frames per second on each Update using real time, keeps the last ten
 * samples in a ring buffer, and formats their average as text in a GUIContent.
 */
using UnityEngine;

public class FrameRateDisplay : MonoBehaviour
{
    private float _lastTime = 0.0f;
    private float[] _times;
    private int _numTimes = 0;
    private int _currentIndex = 0;
    private string _fps = string.Empty;
    private GUIStyle _labelStyle = null;
    private bool _firstTime = true;
    private float _residentMemorySize = 0.0f;

    private GUIContent _guiContent = new GUIContent();

    private void OnEnable()
    {
        // Real time is used so the reading ignores Time.timeScale; OnEnable resets the buffer and
        // its counters.
        _lastTime = Time.realtimeSinceStartup;
        _times = new float[10];
        _currentIndex = 0;
        _numTimes = 0;
        _firstTime = true;
    }

    private void Update()
    {
        float curTime = Time.realtimeSinceStartup;
        float delta = curTime - _lastTime;
        float sampleTime = 1.0f / delta;
        _lastTime = curTime;

        // The first Update after enabling is skipped because its delta is measured from OnEnable,
        // not from a previous frame.
        if (_firstTime)
        {
            _firstTime = false;
            return;
        }

        _times[_currentIndex++] = sampleTime;
        if (_currentIndex >= 10)
            _currentIndex = 0;
        // Capped at ten, so the average divides only by the filled slots: after three samples,
        // slots 0 to 2 are summed and divided by 3.
        _numTimes++;
        if (_numTimes > 10)
            _numTimes = 10;

        float avgFPS = 0.0f;
        for (int i = 0; i < _numTimes; ++i)
            avgFPS += _times[i];

        avgFPS /= _numTimes;

        _fps = string.Format("{0:.00} FPS", avgFPS);
        _guiContent.text = _fps;

        // Outside play mode the display turns itself off through the singleton's toggle.
        if (!Application.isPlaying)
            FrameRate.Instance.ToggleDisplay();
    }
}
