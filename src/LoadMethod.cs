/// <summary>
/// Two ways of carrying out a load: Synchronous (0) or Asynchronous (1).
/// </summary>
public enum LoadMethod
{
	Synchronous,
	Asynchronous,
}
