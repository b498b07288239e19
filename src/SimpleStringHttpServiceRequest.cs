/// <summary>
/// A request to the given address whose reply body reaches SuccessCallback as it is.
/// </summary>
public class SimpleStringHttpServiceRequest : HttpServiceRequest<string>
{
	public SimpleStringHttpServiceRequest(string baseUrl, string path, HttpMethod method) : base(baseUrl, path, method)
	{
	}

	internal static int _inFlight;

	/// <summary>
	/// Requests of every kind sent whose answer has not yet been handed to DefferredCallbackManager
	/// (the start lets real time pass while there are any).
	/// </summary>
	public static int InFlight
	{
		get { return _inFlight; }
	}

	/// <summary>
	/// Replies carry no signature here, so there is nothing to skip; kept for the callers.
	/// </summary>
	public bool SkipSignatureVerificationForThisRequest { get; set; }

	protected override string ReadReply(string body)
	{
		return body;
	}
}
