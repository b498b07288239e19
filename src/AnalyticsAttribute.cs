/*
 * An empty marker attribute that Unity property drawers can target on fields.
 */
using UnityEngine;

public class AnalyticsAttribute : PropertyAttribute 
{
}
