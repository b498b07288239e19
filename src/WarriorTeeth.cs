/*
 * A singleton asset that lists named teeth sets, each holding eight tooth mesh objects, along with
 * eight Vector3 offset fields. GetMeshObject finds a set by name through a dictionary built lazily
 * from _TeethSets, then picks the mesh for the requested tooth. TeethNames exposes the set names
 * in array order. Both caches are rebuilt only when their size no longer matches _TeethSets.
 */
using UnityEngine;
using System.Collections.Generic;

public class WarriorTeeth : SingletonAsset<WarriorTeeth>
{
    public enum eTooth
    {
        UpperCenter,
        UpperLeft1,
        UpperLeft2,
        UpperRight1,
        UpperRight2,
        LowerCenter,
        LowerLeft,
        LowerRight,
    }

    #region offsets
    public Vector3 _Female_Upper_C_Offset = Vector3.zero;
    public Vector3 _Female_Lower_C_Offset = Vector3.zero;
    public Vector3 _Female_Upper_L1_Offset = Vector3.zero;
    public Vector3 _Female_Upper_L2_Offset = Vector3.zero;
    public Vector3 _Female_Upper_R1_Offset = Vector3.zero;
    public Vector3 _Female_Upper_R2_Offset = Vector3.zero;
    public Vector3 _Female_Lower_L_Offset = Vector3.zero;
    public Vector3 _Female_Lower_R_Offset = Vector3.zero;
    #endregion

    [System.Serializable]
    public class TeethInfo
    {
        public string _Name;
        public Object _ToothUpperCenterAsset;
        public Object _ToothLowerCenterAsset;
        public Object _ToothUpper_L_01Asset;
        public Object _ToothUpper_L_02Asset;
        public Object _ToothUpper_R_01Asset;
        public Object _ToothUpper_R_02Asset;
        public Object _ToothLower_L_01Asset;
        public Object _ToothLower_R_01Asset;
    }

	public TeethInfo[] _TeethSets;

    public string[] TeethNames
    {
        get
        {
            // Only a size mismatch triggers a rebuild: 3 cached names with 4 sets rebuilds, but
            // editing a _Name while the count stays the same returns the cached array.
            if (_teethNamesCache == null || _teethNamesCache.Length == 0 || _teethNamesCache.Length != _TeethSets.Length)
            {
                _teethNamesCache = new string[_TeethSets.Length];
                for (int i = 0; i < _TeethSets.Length; ++i)
                {
                    _teethNamesCache[i] = _TeethSets[i]._Name;
                }
            }

            return _teethNamesCache;
        }
    }
    private string[] _teethNamesCache;

    private Dictionary<string, TeethInfo> _lookupDict;

    public Object GetMeshObject(string zToothSet, eTooth zType )
    {
        // Uses the same size rule as TeethNames. Duplicate _Name values collapse into one entry,
        // leaving Count below _TeethSets.Length, so in that case the dictionary is rebuilt on
        // every call.
        if( _lookupDict == null || _lookupDict.Count == 0 || _lookupDict.Count != _TeethSets.Length )
        {
            _lookupDict = new Dictionary<string, TeethInfo>();
            foreach( TeethInfo zInfo in _TeethSets )
            {
                // The indexer overwrites duplicates instead of throwing like Add, so the last set
                // with a given name wins; a null _Name throws ArgumentNullException.
                _lookupDict[zInfo._Name] = zInfo;
            }
        }
        // Throws KeyNotFoundException when zToothSet names no set, and ArgumentNullException when
        // it is null.
        TeethInfo zSet = _lookupDict[zToothSet];

        Object zObject;
        // The default label shares UpperCenter, so any value without its own case returns the
        // upper center tooth.
        switch( zType )
        {
            case eTooth.UpperCenter:
            default:
                zObject = zSet._ToothUpperCenterAsset;
                break;
            case eTooth.UpperLeft1:
                zObject = zSet._ToothUpper_L_01Asset;
                break;
            case eTooth.UpperLeft2:
                zObject = zSet._ToothUpper_L_02Asset;
                break;
            case eTooth.UpperRight1:
                zObject = zSet._ToothUpper_R_01Asset;
                break;
            case eTooth.UpperRight2:
                zObject = zSet._ToothUpper_R_02Asset;
                break;
            case eTooth.LowerCenter:
                zObject = zSet._ToothLowerCenterAsset;
                break;
            case eTooth.LowerLeft:
                zObject = zSet._ToothLower_L_01Asset;
                break;
            case eTooth.LowerRight:
                zObject = zSet._ToothLower_R_01Asset;
                break;
        }
        return zObject;
    }
}
