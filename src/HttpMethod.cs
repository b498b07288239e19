/// <summary>
/// Two request verbs as enum values: GET is 0 and POST is 1.
/// </summary>
public enum HttpMethod
{
	GET,
	POST,
}
