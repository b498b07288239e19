/// <summary>
/// Has no named members; a variable of this type still defaults to 0.
/// </summary>
public enum MaterialType
{
}
