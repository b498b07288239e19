/*
 * Asset-stored rate prompt settings; RateAppController reads _ShowEveryNthAttempts as a modulus.
 */
using UnityEngine;

public class RateAppData : SingletonAsset<RateAppData>
{
    public string _AppStoreLink = string.Empty;

    public int _ShowEveryNthAttempts = 2;
}
