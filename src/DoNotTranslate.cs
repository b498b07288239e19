/// <summary>
/// Empty marker component that adds no behaviour of its own.
/// </summary>
public class DoNotTranslate : UnityEngine.MonoBehaviour
{
}
