/// <summary>
/// Why a service request failed, handed to its failure callback.
/// </summary>
public enum ServiceReturnError
{
	Other,
}
