/*
 * A serializable pair of a name and an integer ID. Each constructor chains to the two-argument
 * one, which defaults the name to empty and the ID to -1.
 */
using UnityEngine;

[System.Serializable]
public class AnalyticsID
{
    #region Members

    public string _Name;
    public int _InternalID;

    #endregion // Members

    #region Methods

    public AnalyticsID() : this( string.Empty, -1 )
    {
    }

    public AnalyticsID( int id ) : this( string.Empty, id )
    {
    }

    public AnalyticsID( string name ) : this( name, -1 )
    {
    }

    public AnalyticsID( string name, int id )
    {
        _InternalID = id;
        _Name = name;
    }

    #endregion // Methods
}
