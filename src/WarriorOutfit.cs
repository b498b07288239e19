/*
 * Describes one outfit of a warrior as Resources-relative path strings for card, HUD and avatar
 * textures, gear meshes, the body material and a named teeth set. Meshes and the body material
 * load lazily through Resources.Load on first request. They stay cached in private fields until
 * ReleaseMeshAssets clears them, and a later request then loads them again. Tooth meshes are not
 * cached here; they come from the WarriorTeeth singleton by the _Teeth set name.
 * WarriorVisuals.Outfit fills the Visuals back-reference each time it hands this outfit out.
 */
using UnityEngine;

[System.Serializable]
public class WarriorOutfit
{
    /// <summary>
    /// Selects a part for GetMeshObject; the six gear values load from this outfit's paths, and
    /// each tooth value maps onto the matching WarriorTeeth.eTooth.
    /// </summary>
    public enum eMeshType
    {
        Helmet,
        Shield,
        Sword,
        Hair,
        Beard,
        Cape,
        ToothUpperCenter,
        ToothUpperLeft1,
        ToothUpperLeft2,
        ToothUpperRight1,
        ToothUpperRight2,
        ToothLowerCenter,
        ToothLowerLeft,
        ToothLowerRight,
    }

    #region Members

    [Resource( "Art/UI/Platforms/Android/Resources/WarriorTextures", "WarriorTextures", typeof( WarriorOutfit ), null, true, "OutfitChanged", false )]
    public string _CardTexture;

    [Resource( "Art/UI/Resources/WarriorTextures/HUD_Textures", "WarriorTextures/HUD_Textures", typeof( WarriorOutfit ), null, true, "OutfitChanged", false )]
    public string _HUDTexture;

	[Resource( "Art/UI/Resources/WarriorTextures/Avatar_Textures", "WarriorTextures/Avatar_Textures", typeof( WarriorOutfit ), null, true, "OutfitChanged", false )]
    public string _AvatarTexture;

    [Resource( "Art/Characters/Models/Resources/Helmets", "Helmets", typeof( WarriorOutfit ), null, true, "OutfitChanged", true )]
    public string _HelmetAsset;
    [Resource( "Art/Characters/Models/Resources/Swords", "Swords", typeof( WarriorOutfit ), null, true, "OutfitChanged", true )]
    public string _SwordAsset;
    [Resource( "Art/Characters/Models/Resources/Shields", "Shields", typeof( WarriorOutfit ), null, true, "OutfitChanged", true )]
    public string _ShieldAsset;
    [Resource( "Art/Characters/Models/Resources/Hair", "Hair", typeof( WarriorOutfit ), null, true, "OutfitChanged", true )]
    public string _HairAsset;
    [Resource( "Art/Characters/Models/Resources/Hair", "Hair", typeof( WarriorOutfit ), null, true, "OutfitChanged", true )]
    public string _BeardAsset;
    [Resource( "Art/Characters/Models/Resources/Hair", "Hair", typeof( WarriorOutfit ), null, true, "OutfitChanged", true )]
    public string _CapeAsset;
    [WarriorTeeth]
    public string _Teeth;

    [Resource( "Art/Characters/Models/Resources/Materials", "Materials", typeof( WarriorOutfit ), null, false, "OutfitChanged", true )]
    public string _BodyAsset;

    /// <summary>
    /// Set through the Visuals property; it is private without SerializeField, so Unity does not
    /// serialize it.
    /// </summary>
    private WarriorVisuals _parentVisuals;

    /// <summary>
    /// Lazy-load caches that Unity does not serialize, so they start null after loading and fill on
    /// first request.
    /// </summary>
    private Material _bodyMaterial;
    private Object _helmetAsset;
    private Object _swordAsset;
    private Object _shieldAsset;
    private Object _hairAsset;
    private Object _beardAsset;
    private Object _capeAsset;

    #endregion // Members

    #region Properties

    public WarriorVisuals Visuals { get { return _parentVisuals; } set { _parentVisuals = value; } }
    public string CardTexturePath { get { return _CardTexture; } }
    public string HUDTexturePath { get { return _HUDTexture; } }
    public string AvatarTexturePath { get { return _AvatarTexture; } }
    /// <summary>
    /// Builds the death icon path by swapping the folder name, e.g.
    /// "WarriorTextures/Avatar_Textures/X" becomes "WarriorTextures/DeathIcon_Textures/X"; every
    /// occurrence is replaced.
    /// </summary>
    public string DeathIconTexturePath { get { return _AvatarTexture.Replace( "Avatar_Textures", "DeathIcon_Textures" ); } }

    public Material BodyMaterial 
    {
        get 
        {
            // Unity's null check treats a destroyed material as null too, so it gets loaded again;
            // a missing asset leaves the field null, and the next access retries the load.
            if( _bodyMaterial == null )
            {
                _bodyMaterial = Resources.Load( _BodyAsset, typeof(Material) ) as Material;
            }
            return _bodyMaterial;
        }
    }

    public Object GetMeshObject( eMeshType zType )
    {
        Object zMesh = null;
        // The default label shares the Helmet branch, so any value without its own case returns
        // the helmet.
        switch( zType )
        {
            case eMeshType.Helmet:
            default:
                if( _helmetAsset == null )
                {
                    // Loaded as a plain Object; the cached result serves later calls until
                    // ReleaseMeshAssets clears it.
                    _helmetAsset = Resources.Load( _HelmetAsset, typeof(Object) );
                }
                zMesh = _helmetAsset;
                break;
            case eMeshType.Shield:
                if( _shieldAsset == null )
                {
                    _shieldAsset = Resources.Load( _ShieldAsset, typeof(Object) );
                }
                zMesh = _shieldAsset;
                break;
            case eMeshType.Sword:
                if( _swordAsset == null )
                {
                    _swordAsset = Resources.Load( _SwordAsset, typeof(Object) );
                }
                zMesh = _swordAsset;
                break;
            case eMeshType.Hair:
                if( _hairAsset == null )
                {
                    _hairAsset = Resources.Load( _HairAsset, typeof(Object) );
                }
                zMesh = _hairAsset;
                break;
            case eMeshType.Beard:
                if( _beardAsset == null )
                {
                    _beardAsset = Resources.Load( _BeardAsset, typeof(Object) );
                }
                zMesh = _beardAsset;
                break;
            case eMeshType.Cape:
                if( _capeAsset == null )
                {
                    _capeAsset = Resources.Load( _CapeAsset, typeof(Object) );
                }
                zMesh = _capeAsset;
                break;

            // Tooth parts return directly, bypassing this outfit's caches, and need _Teeth to name
            // a set that exists in WarriorTeeth.
            case eMeshType.ToothUpperCenter:
                return WarriorTeeth.Instance.GetMeshObject( _Teeth, WarriorTeeth.eTooth.UpperCenter );
            case eMeshType.ToothUpperLeft1:
                return WarriorTeeth.Instance.GetMeshObject( _Teeth, WarriorTeeth.eTooth.UpperLeft1 );
            case eMeshType.ToothUpperLeft2:
                return WarriorTeeth.Instance.GetMeshObject( _Teeth, WarriorTeeth.eTooth.UpperLeft2 );
            case eMeshType.ToothUpperRight1:
                return WarriorTeeth.Instance.GetMeshObject( _Teeth, WarriorTeeth.eTooth.UpperRight1 );
            case eMeshType.ToothUpperRight2:
                return WarriorTeeth.Instance.GetMeshObject( _Teeth, WarriorTeeth.eTooth.UpperRight2 );
            case eMeshType.ToothLowerCenter:
                return WarriorTeeth.Instance.GetMeshObject( _Teeth, WarriorTeeth.eTooth.LowerCenter );
            case eMeshType.ToothLowerLeft:
                return WarriorTeeth.Instance.GetMeshObject( _Teeth, WarriorTeeth.eTooth.LowerLeft );
            case eMeshType.ToothLowerRight:
                return WarriorTeeth.Instance.GetMeshObject( _Teeth, WarriorTeeth.eTooth.LowerRight );
        }
        return zMesh;
    }

	/// <summary>
	/// Gear mesh caches are only dropped, so the next GetMeshObject call runs Resources.Load again;
	/// only the body material is explicitly unloaded.
	/// </summary>
	public void ReleaseMeshAssets()
	{
		if (_helmetAsset)
		{
			_helmetAsset = null;
		}
		if (_swordAsset)
		{
			_swordAsset = null;
		}
		if (_shieldAsset)
		{
			_shieldAsset = null;
		}
		if (_beardAsset)
		{
			_beardAsset = null;
		}
		if (_hairAsset)
		{
			_hairAsset = null;
		}
		if (_capeAsset)
		{
			_capeAsset = null;
		}
		if (_bodyMaterial)
		{
			// Unloads the material before clearing the reference; BodyMaterial loads it again on
			// next access.
			Resources.UnloadAsset(_bodyMaterial);
			_bodyMaterial = null;
		}
	}

	/// <summary>
	/// WarriorVisuals.CleanAfterBattle calls this for each outfit; it delegates to
	/// ReleaseMeshAssets, which also covers the body material.
	/// </summary>
	public void ReleaseAllAssets()
	{
		ReleaseMeshAssets ();
	}

    #endregion // Properties
}
