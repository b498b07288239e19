/*
 * String helpers for truncating, falling back on null or empty, and putting text in place of every
 * ### marker.
 */
using System;
using UnityEngine;
using System.Linq;

public static class StringExtension
{
	public static string WithMaxLength(this string str, int maxLength)
	{
        return str.Substring(0, Mathf.Min(str.Length, maxLength));
	}

	public static string OrPlaceholderIfEmpty(this string str, string placeholder)
	{
        return string.IsNullOrEmpty(str) ? placeholder : str;
	}

    public static string SetOrReplaceHashes(this string str, string text)
    {
        // Without a marker the whole string is replaced by text.
        return str.Contains("###") ? str.Replace("###", text) : text;
    }
}
