/*
 * A scene singleton that holds warriors in an array indexed by WarriorType, with static shortcuts
 * to the local and opponent entries. On Awake it applies the player's selected WarriorVisuals to
 * the local warrior. After that, SetupWarrior re-outfits that warrior only when it is given a
 * different visuals object.
 */
using UnityEngine;

public class WarriorController : SceneSingleton<WarriorController>
{
    #region Members
    
    [EnumArray(typeof(WarriorType))]
    public Warrior[] _Warriors;
    private WarriorVisuals _activeWarriorVisuals;
    
    #endregion // Members
    
    #region Properties
    
    public WarriorVisuals ActiveWarriorVisuals
    {
        get { return _activeWarriorVisuals; }
    }
    
    #endregion

    public Warrior GetWarrior( WarriorType warriorType )
    {
        // Indexes by the enum's integer value, so _Warriors must have an entry at each
        // WarriorType's index.
        return _Warriors[(int)warriorType];
    }
    
    #region - - - - - - MonoBehaviour Methods - - - - - -

    protected override void Awake()
    {
        base.Awake();
        
        // Setup the Player Warrior
        SetupWarrior( PlayerProgress.Instance.SelectedWarrior );
    }
    
    #endregion // MonoBehaviour Methods
    
    #region - - - - - - Static Interface - - - - - -
    
    public static Warrior LocalWarrior
    {
        get
        {
            return Instance.GetWarrior( WarriorType.Local );
        }
    }
    
    
    public static Warrior OpponentWarrior
    {
        get
        {
            return Instance.GetWarrior( WarriorType.Opponent );
        }
    }
    
    public void SetupWarrior( WarriorVisuals warriorVisuals )
    {
        // A reference comparison skips re-outfitting when the same visuals are passed again; a
        // first non-null call always applies, because the field starts unset.
        if( _activeWarriorVisuals != warriorVisuals )
        {
            // Outfit() returns the visuals' DefaultOutfit, clamped into the outfit range.
            LocalWarrior.SetupVisual( warriorVisuals.Outfit() );
            _activeWarriorVisuals = warriorVisuals;
        }
    }
    
    #endregion // Static Interface
}
