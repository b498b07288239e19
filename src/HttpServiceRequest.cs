using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using JsonFx.Json;

/// <summary>
/// A request to the game's server. It is sent off the main thread; the reply, read into T, or the
/// failure reaches its callback on the main thread in a later frame.
/// </summary>
public class HttpServiceRequest<T>
{
	/// <summary>
	/// Loopback only: no proxy is asked, so no request leaves the machine through one.
	/// </summary>
	static readonly HttpClient _client = new HttpClient(new HttpClientHandler { UseProxy = false });

	string _baseUrl;
	string _path;
	HttpMethod _method;

	public object DataObject { get; set; }
	public Dictionary<string, string> Headers { get; set; }
	public Action<T> SuccessCallback { get; set; }
	public Action<ServiceReturnError> FailureCallback { get; set; }

	/// <summary>
	/// When set, it is the answer and no request is made.
	/// </summary>
	public object FakeResponseDataObject { get; set; }

	/// <summary>
	/// The path's {0}, {1}… are filled from args.
	/// </summary>
	public HttpServiceRequest(string path, HttpMethod method, object[] args) : this(GameConfig.ServerAddress, string.Format(path, args), method)
	{
	}

	protected HttpServiceRequest(string baseUrl, string path, HttpMethod method)
	{
		_baseUrl = baseUrl;
		_path = path;
		_method = method;
	}

	/// <summary>
	/// Exceptions while building the request leave here; failures of the exchange reach
	/// FailureCallback.
	/// </summary>
	public void Request()
	{
		// The callbacks are handed back through the manager, so it must exist before the worker runs.
		LazilyCreatedSceneSingleton<DefferredCallbackManager>.EnsureInitialised();

		if (FakeResponseDataObject != null)
		{
			T fake = FakeResponseDataObject is T ? (T)FakeResponseDataObject : ReadReply(JsonWriter.Serialize(FakeResponseDataObject));
			DefferredCallbackManager.AddCallback(() => Succeed(fake));
			return;
		}

		HttpRequestMessage message = new HttpRequestMessage(new System.Net.Http.HttpMethod(_method.ToString()), new Uri(_baseUrl.TrimEnd('/') + _path));
		AddHeaders(message, Identity.AuthHeaders);
		AddHeaders(message, Headers);
		if (DataObject != null)
		{
			message.Content = new StringContent(JsonWriter.Serialize(DataObject), Encoding.UTF8, "application/json");
		}

		Interlocked.Increment(ref SimpleStringHttpServiceRequest._inFlight);
		Task.Run(() => Send(message));
	}

	/// <summary>
	/// The reply body read into T.
	/// </summary>
	protected virtual T ReadReply(string body)
	{
		return (T)new JsonReader(body, new JsonReaderSettings()).Deserialize(typeof(T));
	}

	static void AddHeaders(HttpRequestMessage message, Dictionary<string, string> headers)
	{
		if (headers == null)
		{
			return;
		}
		foreach (KeyValuePair<string, string> header in headers)
		{
			// A header with no value yet (no session token before the first login) is left out.
			if (!string.IsNullOrEmpty(header.Value))
			{
				message.Headers.TryAddWithoutValidation(header.Key, header.Value);
			}
		}
	}

	/// <summary>
	/// Runs on a worker thread.
	/// </summary>
	void Send(HttpRequestMessage message)
	{
		Action callback;
		try
		{
			HttpResponseMessage response = _client.SendAsync(message).Result;
			string body = response.Content.ReadAsStringAsync().Result;
			if (response.IsSuccessStatusCode)
			{
				T reply = ReadReply(body);
				callback = () => Succeed(reply);
			}
			else
			{
				WarriorsErrorDTO error = null;
				try
				{
					error = new JsonReader(body, new JsonReaderSettings()).Deserialize(typeof(WarriorsErrorDTO)) as WarriorsErrorDTO;
				}
				catch (Exception)
				{
				}
				Debug.LogError(string.Format("{0} {1} failed with {2}: {3}", _method, message.RequestUri, (int)response.StatusCode, error != null ? error.ToString() : body));
				callback = () => Fail(ServiceReturnError.Other);
			}
		}
		catch (Exception ex)
		{
			Debug.LogError(string.Format("{0} {1} failed: {2}", _method, message.RequestUri, ex.Message));
			callback = () => Fail(ServiceReturnError.Other);
		}
		DefferredCallbackManager.AddCallback(callback);
		Interlocked.Decrement(ref SimpleStringHttpServiceRequest._inFlight);
	}

	void Succeed(T reply)
	{
		if (SuccessCallback != null)
		{
			SuccessCallback(reply);
		}
	}

	void Fail(ServiceReturnError error)
	{
		if (FailureCallback != null)
		{
			FailureCallback(error);
		}
	}
}
