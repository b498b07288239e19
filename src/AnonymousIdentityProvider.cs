/*
 * Anonymous login for a game: on first use it registers a new anonymous user with the server, and
 * later it opens a session with the ID it stored on the device. The ID lives in PlayerPrefs
 * through the static AnonymousUserID property. Register and Login report back only through the
 * OnSuccess and OnFailure callbacks. On success they write the session token, and on registration
 * the game user ID, into the shared Identity state. AuthHeaders then reads that state for later
 * requests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnonymousIdentityProvider : Identity.Provider
{
	[Serializable]
	public class RegistrationData
	{
		public string deviceID;
		public string deviceType;
		public string IP;

		public RegistrationData()
		{
			deviceID = SystemInfo.deviceUniqueIdentifier;
			// A null or empty ID is kept as it is. Any other ID is cut to at most 35 characters,
			// so a 40-character ID keeps its first 35.
			deviceID = ((string.IsNullOrEmpty(deviceID) ? deviceID : deviceID.Substring(0, Mathf.Min(deviceID.Length, 35))));
			deviceType = SystemInfo.deviceType + "," + SystemInfo.deviceModel;
			IP = string.Empty;
		}
	}

	[Serializable]
	public class RegistrationResponse
	{
		public string identityID;
		public string gameUserID;
		public string sessionToken;
		public string AUID;
	}

	[Serializable]
	public class LoginData
	{
		public string AUID;

		public LoginData(string auid)
		{
			AUID = auid;
		}
	}

	[Serializable]
	public class LoginResponse
	{
		public string sessionToken;
	}

	/// <summary>
	/// PlayerPrefs key under which the anonymous ID is kept between runs.
	/// </summary>
	private static readonly string ANON_USER_ID_PREFS_KEY = "anonymousUserId";

	public static string AnonymousUserID
	{
		get
		{
			// PlayerPrefs.GetString returns an empty string when the key is missing, which is how
			// Login tells that this device has no ID yet.
			return PlayerPrefs.GetString(ANON_USER_ID_PREFS_KEY);
		}
		set
		{
			PlayerPrefs.SetString(ANON_USER_ID_PREFS_KEY, value);
		}
	}

	/// <summary>
	/// Creates a new anonymous user on the server. On success it stores the returned AUID, so the
	/// next Login takes the session path instead of registering again.
	/// </summary>
	private void Register(Action OnSuccess, Action<Identity.FailureMode> OnFailure)
	{
		new HttpServiceRequest<AnonymousIdentityProvider.RegistrationResponse>("/api/v2/providers/anonymous/games/warriors-duel/users", HttpMethod.POST, new object[0])
		{
			DataObject = null,
			SuccessCallback = delegate(AnonymousIdentityProvider.RegistrationResponse regResponse)
			{
				Debug.Log(string.Format("Successfully logged in : gameUserId={0}", regResponse.gameUserID));
				this.IsLoggedIn = true;
				// The returned AUID is saved before OnSuccess runs, so any code in the callback
				// already sees the new ID.
				AnonymousIdentityProvider.AnonymousUserID = regResponse.AUID;
				Identity.SessionToken = regResponse.sessionToken;
				Identity.GameUserId = regResponse.gameUserID;
				OnSuccess.Invoke();
			},
			FailureCallback = delegate(ServiceReturnError err)
			{
				Debug.LogError("Failed to register new user with anonymous identity with error " + err);
				OnFailure.Invoke(Identity.FailureMode.FailedToLoginToIdentity);
			}
		}.Request();
	}

	public void Login(Action OnSuccess, Action<Identity.FailureMode> OnFailure)
	{
		// With no stored ID the user is registered. Otherwise a session is requested for the
		// stored ID.
		if (string.IsNullOrEmpty(AnonymousIdentityProvider.AnonymousUserID))
		{
			this.Register(OnSuccess, OnFailure);
		}
		else
		{
			// The query key and the stored ID are passed as the request's format arguments.
			new HttpServiceRequest<AnonymousIdentityProvider.LoginResponse>("/api/v2/providers/anonymous/games/warriors-duel/session?{0}={1}", HttpMethod.GET, new object[]
			{
				"anonLogin",
				AnonymousIdentityProvider.AnonymousUserID
			})
			{
				DataObject = null,
				SuccessCallback = delegate(AnonymousIdentityProvider.LoginResponse loginResponse)
				{
					Identity.DebugLog("Successfully logged in to warriors");
					this.IsLoggedIn = true;
					Identity.SessionToken = loginResponse.sessionToken;
					OnSuccess.Invoke();
				},
				FailureCallback = delegate(ServiceReturnError err)
				{
					// On failure the stored ID is kept, so a later Login call tries the same ID
					// again.
					Debug.LogError(string.Format("Failed to login to identity with AUID={0}", AnonymousIdentityProvider.AnonymousUserID));
					OnFailure.Invoke(Identity.FailureMode.FailedToLoginToIdentity);
				}
			}.Request();
		}
	}

	/// <summary>
	/// Builds a new dictionary on every read from the current stored ID and session token. Read it
	/// after a successful login so the token is set.
	/// </summary>
	public Dictionary<string, string> AuthHeaders
	{
		get
		{
			return new Dictionary<string, string>
			{
				{
					"AnonymousUserID",
					AnonymousIdentityProvider.AnonymousUserID
				},
				{
					"sessionToken",
					Identity.SessionToken
				}
			};
		}
	}

	public void ForgetOnThisDevice()
	{
		Debug.Log("Forgetting AnonymousUserID " + AnonymousIdentityProvider.AnonymousUserID + " on this device...");
		// After the key is deleted, AnonymousUserID reads as empty, so the next Login registers a
		// new user.
		PlayerPrefs.DeleteKey(AnonymousIdentityProvider.ANON_USER_ID_PREFS_KEY);
		this.IsLoggedIn = false;
	}

	/// <summary>
	/// Writes the given ID back into PlayerPrefs and marks the provider as logged in. It does not
	/// contact the server and leaves the session token unchanged.
	/// </summary>
	public void RestoreForgottenDetailsManually(string anonId)
	{
		AnonymousIdentityProvider.AnonymousUserID = anonId;
		Debug.Log("Restoring previously forgotten AnonymousUserID " + AnonymousIdentityProvider.AnonymousUserID);
		this.IsLoggedIn = true;
	}

	public bool CanLogin
	{
		get
		{
			return true;
		}
	}

	public bool IsLoggedIn
	{
		get;
		private set;
	}

	public override string ToString()
	{
		return AnonymousIdentityProvider.AnonymousUserID;
	}
}
