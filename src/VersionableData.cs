/*
 * Bundles a SaveGameData with a version string defaulting to "0" and an array of receipt
 * dictionaries.
 */
using System.Collections.Generic;

public class VersionableData
{
  public string _Version = "0";
  public SaveGameData _Data;
  public Dictionary<string, string>[] _Receipts;
}
