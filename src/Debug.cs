/*
 * A global-namespace Debug that most Unity code here uses instead of UnityEngine.Debug, because in
 * C# a type in the enclosing namespace is found before types brought in by using directives. Its
 * logging, line and ray methods have empty bodies, so those calls do nothing. Break is the only
 * member that forwards to Unity.
 */
using UnityEngine;

public static class Debug
{
    public static void Log(object message)
    {
    }

    public static void Log(object message, Object context)
    {
    }

    public static void LogError(object message)
    {
    }

    public static void LogError(object message, Object context)
    {
    }

    public static void LogWarning(object message)
    {
    }

    public static void LogWarning(object message, Object context)
    {
    }

    public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true)
    {
    }

    public static void LogException(System.Exception exception)
    {
    }

    public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
    {
    }

    public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
    {
    }

    public static void DrawRay(Vector3 start, Vector3 dir, Color color)
    {
    }

    public static void DrawRay(Vector3 start, Vector3 dir)
    {
    }

    /// <summary>
    /// The full UnityEngine qualification is required here: a bare Debug.Break would name this
    /// method itself and recurse.
    /// </summary>
    public static void Break()
    {
        UnityEngine.Debug.Break();
    }
}
