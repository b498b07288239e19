/*
 * Asset holding the configured voice types, each with fade, volume, pitch, pan and clip settings,
 * and resolving a voice type name for a warrior gender. GetVoiceType builds a name lookup and the
 * male and female defaults lazily. It rebuilds them whenever the lookup's size differs from the
 * array length. An unknown name falls back to the default for the gender with a warning, or
 * returns null with an error when no such default exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class VoiceData : ScriptableObject
{
    [System.Serializable]
    public class VoiceType
    {
        [VoiceTypeLookup]
        public string _Name;
        
        [Header("Fade")]
        public bool _OverrideFadeProperties = false; 
        [Range(0, 100)]
        public float _FadeInTime = 0.0f;
        [Range(0, 100)]
        public float _FadeOutTime = 0.0f;
        [Range(0, 1)]
        public float _FadeInCurve = 1.0f;
        [Range(0, 1)]
        public float _FadeOutCurve = 1.0f;

        [Header("Volume")]
        public bool _OverrideParentVolume = false;
        [DecibelsSlider]
        public float _Volume = 1.0f;

        public float _VolumeRandomization = 0.0f;

        [Header("Pitch")]
        public bool _OverrideParentPitch = false;

        [SemitoneSlider]
        public float _Pitch = 1.0f;

        [RandomSemitoneSlider]
        public float _PitchRandomization = 1.0f;

        public bool _Override2DProperties = false; 

        [Range(-1, 1)]
        public float _Pan2D = 0.0f;

        [RecursiveResource("Audio/Resources/Vox", true, true)]
        public string[] _AudioClips; 

        public enum eDefaultType
        {
            NotDefault,
            Default_Male,
            Default_Female,
            Default_All            
        }

        /// <summary>
        /// Marks this voice as a fallback for unknown names, for male, female or both genders.
        /// </summary>
        public eDefaultType _DefaultType;
    }

    public VoiceType[] _VoiceTypes;
    private Dictionary<string, VoiceType> _lookup;
    private VoiceType _defaultMale;
    private VoiceType _defaultFemale;

    public VoiceType GetVoiceType(string voiceType, WarriorGender gender)
    {
        // A count mismatch also arises when two entries share a name, because they collapse into
        // one key; in that case the lookup is rebuilt on each call.
        if (_lookup == null || _lookup.Count != _VoiceTypes.Length)
        {
            _lookup = new Dictionary<string, VoiceType>();
            _defaultMale = null;
            _defaultFemale = null;

            for (int i = 0; i < _VoiceTypes.Length; ++i)
            {
                // A later entry with the same name replaces an earlier one.
                _lookup[_VoiceTypes[i]._Name] = _VoiceTypes[i];
                // If several entries claim the same default, the last one in the array wins;
                // Default_All sets both genders.
                switch (_VoiceTypes[i]._DefaultType)
                {
                    case VoiceType.eDefaultType.Default_Male:
                        _defaultMale = _VoiceTypes[i];
                        break;

                    case VoiceType.eDefaultType.Default_Female:
                        _defaultFemale = _VoiceTypes[i];
                        break;

                    case VoiceType.eDefaultType.Default_All:
                        _defaultMale = _VoiceTypes[i];
                        _defaultFemale = _VoiceTypes[i];
                        break;
                }
            }
        }

        if (_lookup.ContainsKey(voiceType))
        {
            return _lookup[voiceType];
        }

		// Any gender other than Male takes the female default.
		VoiceType defaultType = (gender == WarriorGender.Male) ? _defaultMale : _defaultFemale;

        if ( defaultType != null)
        {
            Debug.LogWarning(string.Format("{0} : Using default voice {1} for voiceType {2}", name, defaultType._Name, voiceType));
            return defaultType;
        }

        Debug.LogError("Can't find voice type: " + voiceType + " for " + name);
        return null;

    }

}
