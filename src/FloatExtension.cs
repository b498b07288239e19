using System;
using UnityEngine;

public static class FloatExtension
{
    /// <summary>
    /// Return this float as a string but truncated as an integer
    /// </summary>
    public static string AsIntString(this float floatValue)
    {
        // The cast truncates toward zero, so -2.7 gives "-2".
        return ((int)floatValue).ToString();
    }

    /// <summary>
    /// Convert this float into a 0-100 range and return as an integer
    /// </summary>
    public static int AsWholePercentage(this float floatValue)
    {
        // Truncates, so 0.257 gives 25.
        return (int)(floatValue * 100f);
    }

    public static string AsWholePercentageString(this float floatValue)
    {
        return (floatValue.AsWholePercentage().ToString() + "%");
    }

    public static string AsSecsString(this float floatValue)
    {
        // Always shows three decimals, so 1.5 gives "1.500 secs".
        return (floatValue.ToString("f3") + " secs");
    }

    // Snaps to an interval
    // Use the tag on a gui text labal
    // Hover mouse over the lable, then make changes with the scroll wheel
    // Hole CTRL to snap the property to a useful interval
    public static void SnapValue(ref float Value, ref float currentOffset, float delta, float snapValue)
    {
        // Should we snap this property to an interval.
        if (Event.current.control)
        {
            // With Control held, the offset carried over from the last snap is added back before
            // snapping again.
            Value = Value + (currentOffset + delta);

            // This rounds half away from zero: with a value of 7 and a snap of 5, (7 + 2.5) % 5 =
            // 4.5, minus 2.5 gives 2, so the value becomes 5.
            currentOffset = (Value + Mathf.Sign(Value) * snapValue * 0.5f) % snapValue;
            currentOffset = currentOffset - Mathf.Sign(Value) * snapValue * 0.5f;
            // The remainder is kept in currentOffset so small scroll steps can add up until they
            // cross the next interval.
            Value = Value - currentOffset;
        }
        else
        {
            Value = Value + delta;
        }
    }
}
