using System;
using System.Collections.Generic;

/// <summary>
/// The player's identity on the game's server. A provider logs in and fills the session token and
/// user id; with the bypass settings on, their values stand in for a login.
/// </summary>
public static class Identity
{
	public interface Provider
	{
		void Login(Action OnSuccess, Action<FailureMode> OnFailure);
		Dictionary<string, string> AuthHeaders { get; }
		void ForgetOnThisDevice();
		bool IsLoggedIn { get; }
	}

	public enum FailureMode
	{
		FailedToLoginToIdentity,
	}

	static Provider _provider = new AnonymousIdentityProvider();
	static bool _bypassed;

	public static string SessionToken { get; set; }
	public static string GameUserId { get; set; }

	public static bool IsLoggedIn
	{
		get { return _bypassed || _provider.IsLoggedIn; }
	}

	/// <summary>
	/// The headers every request to the game's server carries.
	/// </summary>
	public static Dictionary<string, string> AuthHeaders
	{
		get { return _provider.AuthHeaders; }
	}

	/// <summary>
	/// onFailure may be null.
	/// </summary>
	public static void Login(Action onSuccess, Action<FailureMode> onFailure)
	{
		IdentityBypassSettings bypass = SingletonAsset<IdentityBypassSettings>.Instance;
		if (bypass.EnableBypass)
		{
			DebugLog("Bypassing login");
			SessionToken = bypass._SessionToken;
			GameUserId = bypass._GameUserId;
			_bypassed = true;
			onSuccess();
			return;
		}

		_provider.Login(onSuccess, delegate(FailureMode failure)
		{
			DebugLog("Login failed: " + failure);
			if (onFailure != null)
			{
				onFailure(failure);
			}
		});
	}

	/// <summary>
	/// The next login registers a new user.
	/// </summary>
	public static void ForgetOnThisDevice()
	{
		_provider.ForgetOnThisDevice();
		_bypassed = false;
	}

	public static void DebugLog(string message)
	{
		Debug.Log("Identity: " + message);
	}
}
