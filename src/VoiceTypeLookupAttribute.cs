/*
 * PropertyAttribute with no members, used only as a marker on serialized fields.
 */
using UnityEngine;

public class VoiceTypeLookupAttribute : PropertyAttribute
{
}
