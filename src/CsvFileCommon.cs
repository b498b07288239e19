using System;

/// <summary> Defines the basic structure for a .csv file.</summary>
public abstract class CsvFileCommon
{    
    /// <summary>The delimiter used for breaking up column in each row.</summary>
    public char Delimiter
    {
        get
        {
            return SpecialChars[DelimiterIndex];
        }

        set
        {
            SpecialChars[DelimiterIndex] = value;
        }
    }


    /// <summary>The quote value used around the contents of columns.</summary>
    public char Quote
    {
        get
        {
            return SpecialChars[QuoteIndex];
        }

        set
        {
            SpecialChars[QuoteIndex] = value;
        }
    }

    /// <summary>Array of all characters that are defined for handling conversion of .csv formatting vs. output.</summary>
	protected char[] SpecialChars = new char[] { ',', '"', '\r', '\n' };

    /// <summary>
    /// Setting Delimiter or Quote writes into this per-instance array at these indexes.
    /// </summary>
    private const int DelimiterIndex = 0;

    private const int QuoteIndex = 1;
}
