/*
 * Loads one scrambled JSON save file into a SaveGameData, hands it to each registered ISaveable,
 * and writes it back after collecting every system's data. The first access to Instance runs a
 * fixed order: the constructor reads the file, RegisterSystems adds SaveGame itself,
 * PlayerProgress and Achievements, LoadAllGameData lets each system take its part or reset, and
 * then InitialiseSaveable runs. Saving keeps the previous file as a .bak copy and writes through a
 * temporary file before replacing the main one.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using JsonFx.Json;

// This class is basically a wrapper for other systems to use to save and load their settings

public sealed class SaveGame : ISaveable
{
  public const int FORMAT_VERSION = 11;
  private const string KEY_STRING = "KEY_PLACEHOLDER";
  private const string SALT_STRING = "SALT_PLACEHOLDER";
  private const string IV_STRING = "IV_PLACEHOLDER";
  /// <summary>
  /// Passed to SimpleScrambler. Loading and saving must use the same value, or existing files
  /// unscramble to different bytes.
  /// </summary>
  private const int SCAMBLE_MODULUS = 23;
  private const string FILENAME = "SaveGame.json";
  private const string DEBUG_BACKUPEXT = ".bak";

  private static SaveGame instance = null;

  private SaveGameData _userData = null;

  private bool _isSaveInProgress;

  private Dictionary<string, ISaveable> _registeredSystems = new Dictionary<string, ISaveable>();
  private int _initialLoadFormatVersion = -1;

  private static int SIGNED_VERSION = 9;

  private SimpleScrambler _scrambler = new SimpleScrambler(SCAMBLE_MODULUS);
  private bool _gameDataChanged = true;

  private SaveGame()
  {
    LoadAllGameDataFromFile();
  }

  public class Device
  {
    public string deviceId;
    public Device(){}
    public Device(string _deviceId)     {
      deviceId = _deviceId;
    }
  }

  [Serializable]
  private class VersionData
  {
    public int _SyncFrequency;
    public string _Version = string.Empty;
  }


  public static string DeviceVersionString
  {
    get
    {
      // Joins device name, model and unique identifier with colons, giving name:model:id.
      return string.Format("{0}:{1}:{2}", SystemInfo.deviceName, SystemInfo.deviceModel, SystemInfo.deviceUniqueIdentifier);
    }
  }
  
  public static string FileName
  {
    get { return FILENAME; }
  }

  public static string FilePath
  {
    get { return Path.Combine(Application.persistentDataPath, FILENAME); }
  }

  public static bool ExistsOnDisk
  {
    get { return File.Exists(FilePath); }
  }

	
	public string CurrentGUID
	{
    // Reads _userData directly. SaveAllGameData generates a GUID first whenever this is empty.
    get { return _userData._GUID; }
	}
	
	
	public static SaveGame Instance
  {
    get 
    {
      if( instance == null )
      {
        // The constructor has already loaded _userData before systems are registered, so each
        // system finds the file data in place when LoadAllGameData runs.
        instance = new SaveGame();
        instance.RegisterSystems();
        instance.LoadAllGameData();
        instance.InitialiseSaveable();
      }

      return instance;
    }
    
  }

  public void RegisterSystems()
  {

    // Uses the static instance, so this works only after Instance has assigned it, as the getter
    // does before calling here.
    instance.RegisterSystem("SaveGame", instance);
    instance.RegisterSystem("PlayerProgress", SelfInstantiatingSingleton<PlayerProgress>.Instance);
    instance.RegisterSystem("Achievements", SelfInstantiatingSingleton<AchievementsSaveGame>.Instance);

  }

  public void InitialiseSaveable()
  {

    foreach( KeyValuePair<string, ISaveable> saveableKeyPair  in RegisteredSystems )
    {

      // SaveGame registers itself, and calling its own InitialiseSaveable from here would recurse
      // without end, so that entry is skipped.
      if( saveableKeyPair.Value != instance )
        saveableKeyPair.Value.InitialiseSaveable();

    }

  }


  public Dictionary<string, ISaveable> RegisteredSystems
  {
    get { return _registeredSystems; }
  }


  public bool IsSaveInProgress { get { return _isSaveInProgress; } }
	
	public void RegisterSystem( string zSystemKey, ISaveable zSystemObject )
	{
		// On a duplicate key the first registration is kept and the new object is dropped, after
		// every current key is listed in the log.
		if( _registeredSystems.ContainsKey( zSystemKey ) )
		{
      Debug.LogError("A system has already registered using that key");
      foreach ( KeyValuePair<string, ISaveable> saveableKeyPair  in _registeredSystems )
      {

        Debug.Log(saveableKeyPair.Key.ToString() + " " + saveableKeyPair.Value.ToString());

      }
      
      return;
		}

    _registeredSystems.Add( zSystemKey, zSystemObject );
	}

  public void LoadAllGameDataFromFile()
  {
    if( LoadAllGameDataFromFile( FilePath, out _userData ) )
    {
      return;
    }

    SaveGameData backupUserData = null;
    if( LoadAllGameDataFromFile( FilePath + DEBUG_BACKUPEXT, out backupUserData ) )
    {
      return;
    }
    
  }

  private bool LoadAllGameDataFromFile( string zFilename, out SaveGameData zOutputData )
  {
    DebugLog(string.Format("LoadAllGameDataFromFile(filename = {0})",zFilename));

    zOutputData = null;

    if( File.Exists( zFilename ) )
    {
      TextReader lTextReader = new StreamReader( zFilename );
      string lCipherString = lTextReader.ReadToEnd();
      lTextReader.Close();
      
      // If unscrambling throws, the raw file text stays in lCipherString and is still handed to
      // the JSON reader.
      try
      {
        lCipherString = _scrambler.Unscramble( lCipherString );
      }
      catch( Exception e )
      {
        Debug.Log("Save game parsing failed defaulting save game\n" + e);
      }

      JsonReaderSettings settings = new JsonReaderSettings();
      // These are the same converters that CreateJsonWriter adds, so vectors and Obscured values
      // read back in the form they were written.
      settings.AddTypeConverter(new VectorConverter());
      settings.AddTypeConverter(new ObscuredConverter());
 
      try
      {
        JsonReader jsonParser = new JsonReader(lCipherString, settings);
        zOutputData = jsonParser.Deserialize(typeof( SaveGameData ) ) as SaveGameData;
      }
      catch( Exception e )
      {
        Debug.Log("Save game parsing failed defaulting save game\n" + e);
      }
    }

    // A missing file and an unreadable one both end here with a fresh SaveGameData and a new GUID.
    // The caller never receives null, and this method returns true on every path.
    if( zOutputData == null )
    {
      DebugLog( "No file found, defaulting save game" );
      // Nothing's been asked to load
      zOutputData = new SaveGameData();
      zOutputData.GenerateNewGUID();
    }

    // Records the version read from disk, or the current FORMAT_VERSION for a fresh object through
    // the field initializer in SaveGameData.
    _initialLoadFormatVersion = zOutputData._FormatVersion;

    return true;
  }

  private void MigrateAllSaveGames()
  {
    foreach(string saveableKey in _registeredSystems.Keys)
    {
      ISaveable saveable = _registeredSystems[saveableKey];
      saveable.MigrateSaveGame();
    }
  }

  public void MigrateSaveGame()
  {

  }

  private void SendVersionCheckAnalytic()
  {
  }

  public int InitialLoadFormatVersion {
    get { return _initialLoadFormatVersion; }
  }
  
  private bool LoadAllGameData()
  {
    foreach( string saveableKey in _registeredSystems.Keys )
    {
      Debug.Log("\tLoading data " + saveableKey + " in to system");
      ISaveable saveable = _registeredSystems[ saveableKey ];
      // A false result, such as PlayerProgress finding no progress in the file, makes that system
      // build its defaults.
      if( !saveable.LoadGameData( _userData ) )
      {
        DebugLog("Resetting save system '" + saveableKey + "' because it failed to find its data in the file" );
        saveable.ResetGameData();
      }
    }
    
    return true;
  }
  
  public void SaveAllGameData()
  {
    SaveAllGameData( false );
  }
  
  public void SaveAllGameData( bool forceSave )
  {
    // Ensures every written file carries a GUID, even when the loaded data had none.
    if( string.IsNullOrEmpty(_userData._GUID) )
    {
      _userData.GenerateNewGUID();
    }

    SaveAllGameData( FilePath, forceSave );
  }
  
  private static JsonWriter CreateJsonWriter(StringBuilder outputString)
  {
      JsonWriterSettings settings = new JsonWriterSettings();
      settings.PrettyPrint = false;
      settings.AddTypeConverter(new VectorConverter());
      settings.AddTypeConverter(new ObscuredConverter());
      return new JsonWriter(outputString, settings);
  }


  public void SaveAllGameData( string zFilename, bool forceSave )
  {
    DebugLog(string.Format("SaveAllGameData(filename = {0}, force = {1}",zFilename,forceSave));

    System.Text.StringBuilder rawOutputString = new System.Text.StringBuilder();
    JsonWriter jsonWriter = CreateJsonWriter(rawOutputString);

    // Each system writes its data into _userData before serialization. SaveGame's own entry stamps
    // FORMAT_VERSION here.
    foreach( var saveable in _registeredSystems.Values )
    {
      saveable.SaveGameData( _userData );
    }

    jsonWriter.Write(_userData );

    string backupName = zFilename + DEBUG_BACKUPEXT;
    // Copying the existing file first leaves the .bak holding the previous save.
    if( File.Exists( zFilename ) )
    {
      File.Copy( zFilename, backupName, true );
    }

    string scrambledString = _scrambler.Scramble( rawOutputString.ToString() );

    // The new text goes to a .tmp file that is then copied over the target, so a failure during
    // the write leaves the main file as it was.
    string tempFilename = zFilename + ".tmp";

    // Save new file
    using( TextWriter tw = new StreamWriter( tempFilename ) )
    {
      tw.WriteLine( scrambledString );
    }

    File.Copy( tempFilename, zFilename, true );

    File.Delete( tempFilename );

    // Ensure the save game is always backed up
    if( !File.Exists( backupName ) )
    {
      // On the first save no earlier file existed, so the new file itself becomes the backup.
      File.Copy( zFilename, backupName );
    }
  }
  
  public void ResetAllData()
  {
    ClearSaveData(true);
  }

  public void ClearSaveData( bool zShouldSave )
  {
    _initialLoadFormatVersion = -1;
    foreach( KeyValuePair<string,ISaveable> saveablePair in _registeredSystems )
    {
      Debug.Log("\tResetting " + saveablePair.Key);
      ISaveable saveable = saveablePair.Value;
      saveable.ResetGameData();
    }

    // Systems were reset before _userData was replaced. The next SaveAllGameData copies their
    // fresh data into this new object.
    _userData = new SaveGameData();
    _userData.GenerateNewGUID();
    if( zShouldSave )
    {
      SaveAllGameData();
    }
  }

  private void DebugLog(string msg)
  {
    Debug.Log("<color=cyan>" + msg + "</color>");
  }

  
  #region ISaveable implementation
  
  public bool LoadGameData( SaveGameData loadedData )
  {
    return true;
  }
  
  public void SaveGameData( SaveGameData dataToSave )
  {
    // Runs during every save through the registered-systems loop, so the file records the current
    // format.
    dataToSave._FormatVersion = FORMAT_VERSION;
  }


  public bool GameDataChanged
  {
    get { return _gameDataChanged; }
    set { _gameDataChanged = value; }
  }


  public void ResetGameData()
  {
  }

  
  #endregion
}
