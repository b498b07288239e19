/*
 * A configuration object that describes a warrior's name, voice type, announcement clips, gender,
 * translatable texts and a list of outfits. Outfit hands out an outfit by clamped index and stamps
 * it with a back-reference to this object. CleanAfterBattle releases the cached assets of every
 * outfit.
 */
using UnityEngine;

public class WarriorVisuals : ConfigDiffObject
{
    #region Members

    public string _Name = "Warrior Name";

    [SerializeField()]
    private WarriorOutfit[] _Outfits = new WarriorOutfit[1];

    [VoiceTypeLookup]
    public string _VoiceType = string.Empty;

    [Resource( "Audio/Resources/WarriorNames", "WarriorNames", typeof( WarriorVisuals ), null, false, false )]
    public string _AnnouncementAudioClip        = string.Empty;

    [Resource( "Audio/Resources/WarriorNames", "WarriorNames", typeof( WarriorVisuals ), null, false, false )]
    public string _GachaAnnouncementAudioClip        = string.Empty;

    public TranslatableString _NameSuffix = new TranslatableString( "The Name Suffix" );
    public TranslatableString _ShortBiography = new TranslatableString( "Short Warrior Biography" );

    public WarriorGender _Gender;
    public SkinnedMeshRenderer _BodyMeshOverride;
    public bool _LooksLikeAnEnemy;

    #endregion // Members

    #region Properties

    /// <summary>
    /// Unity does not serialize auto-properties, so this starts at 0 after loading and selects the
    /// first outfit until it is set.
    /// </summary>
    public int DefaultOutfit { get; set; }
    public int NumberOfOutfits { get { return _Outfits.Length; } }

    #endregion // Properties

    #region Methods

    public WarriorOutfit Outfit()
    {
        return Outfit( DefaultOutfit );
    }

    public WarriorOutfit Outfit( int zIndex )
    {
        // Clamping sends out-of-range indices to the nearest end, e.g. with 3 outfits, 5 becomes 2
        // and -1 becomes 0.
        zIndex = Mathf.Clamp( zIndex, 0, _Outfits.Length - 1 );
        // The back-reference is set on every call, so any outfit obtained here has a valid
        // Visuals.
        _Outfits[zIndex].Visuals = this;
        return _Outfits[zIndex];
    }

	public void CleanAfterBattle()
	{
		foreach( WarriorOutfit outfit in _Outfits ) 
		{
			outfit.ReleaseAllAssets();
		}
	}

    #endregion // Methods
}
