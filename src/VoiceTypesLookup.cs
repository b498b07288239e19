/*
 * Singleton asset holding the list of voice type names as plain strings.
 */
using UnityEngine;

public class VoiceTypesLookup : SingletonAsset<VoiceTypesLookup> 
{
	public string[] _VoiceNames;
}
