/*
 * Turns a byte array into hex text, two uppercase digits per byte, with no separators.
 */
using System;

public static class ByteArrayExtension
{
	public static string ByteArrayToString(this byte[] byteArray)
	{
		string hex = BitConverter.ToString(byteArray);
		return hex.Replace("-", "");
	}
}
