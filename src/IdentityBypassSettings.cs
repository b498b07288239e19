/// <summary>
/// Settings asset holding fixed identity values for anonymous or Facebook bypass. EnableBypass is
/// true when either flag is set.
/// </summary>
public class IdentityBypassSettings : SingletonAsset<IdentityBypassSettings>
{
	public bool _AnonBypass;
	public bool _FacebookBypass;
	public string _GameUserId = "GAME_USER_ID_PLACEHOLDER";
	public string _SessionToken = "SESSION_TOKEN_PLACEHOLDER";

	public string _AnonUserId = "ANON_USER_ID_PLACEHOLDER";

	public string _FacebookId = "FACEBOOK_ID_PLACEHOLDER";
	public string _FacebookAuthToken = "FACEBOOK_AUTH_TOKEN_PLACEHOLDER";

	public bool EnableBypass
	{
		get
		{
			return _AnonBypass || _FacebookBypass;
		}
	}
}
