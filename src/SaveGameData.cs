using System;

/// <summary>
/// Written as JSON by SaveGame; FORMAT_VERSION is also stamped in SaveGame.SaveGameData on every
/// write.
/// </summary>
[Serializable]
public class SaveGameData // Remember to bump up SaveGame.FORMAT_VERSION if you add members
{
  public string _GUID;
  public PlayerProgress.Data _PlayerProgress;
  public AchievementsSaveGame.Data _Achievements;
  public int _FormatVersion = SaveGame.FORMAT_VERSION;
  public string _VersionId = string.Empty;

  /// <summary>
  /// Gives this save a new random identifier, replacing any earlier one.
  /// </summary>
  public void GenerateNewGUID()
  {
    _GUID = Guid.NewGuid().ToString();
  }
}
