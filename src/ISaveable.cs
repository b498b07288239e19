/// <summary>
/// A system whose state SaveGame keeps: LoadGameData (false resets it with ResetGameData), then
/// InitialiseSaveable; SaveGameData copies its state in before every write.
/// </summary>
public interface ISaveable
{
	bool LoadGameData(SaveGameData loadedData);
	void SaveGameData(SaveGameData dataToSave);
	void ResetGameData();
	void MigrateSaveGame();
	void InitialiseSaveable();
}
