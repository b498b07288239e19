using System.Security.Cryptography;

using MCSystem.Security.Cryptography;

using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;

public class InitialiseSaveGame : MonoBehaviour
{
    /// <summary>
    /// Loading in Awake makes the save data ready before Start methods in this scene run.
    /// </summary>
    void Awake()
    {
        SaveGame.Instance.LoadAllGameDataFromFile();
    }
}
