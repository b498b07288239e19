/*
 * Empty PropertyAttribute markers for fields that custom property drawers can pick up.
 */
using UnityEngine;
public class DecibelsSliderAttribute : PropertyAttribute
{
}

public class SemitoneSliderAttribute : PropertyAttribute
{
}

public class RandomSemitoneSliderAttribute : PropertyAttribute
{
}
