/*
 * A serializable reference to a WarriorVisuals by Resources path; the object loads lazily and
 * stays cached.
 */
using UnityEngine;

[System.Serializable]
public class WarriorVisualsRef
{
    private WarriorVisuals visuals;

    [Resource( "Settings/Resources/WarriorDefinitions", "WarriorDefinitions", typeof( WarriorVisuals ) )]
    public string _Visuals;

    public WarriorVisuals Visuals
    {
        get
        {
            // Loads on first access or after the cached object is destroyed; a missing path leaves
            // the field null, and the next access retries.
            if( visuals == null )
                visuals = Resources.Load( _Visuals, typeof( WarriorVisuals ) ) as WarriorVisuals;

            return visuals;
        }
        set
        {
            // The setter bypasses _Visuals, so the path and the cached object can disagree.
            visuals = value;
        }
    }
}
