/*
 * Keeps an instance of the prefab named by _AudioPrefab in the scene unless both music and sound
 * effects are muted, and checks again whenever that complete-mute state flips.
 */
using UnityEngine;

public class AudioLoader : MonoBehaviour
{
    public string _AudioPrefab;

    GameObject _instantiatedObject;

    void Awake()
    {
        Refresh();

        AudioMuteManager.StateChangedCallback += Refresh;
    }

    void OnDestroy()
    {
        AudioMuteManager.StateChangedCallback -= Refresh;
    }

    void Refresh()
    {
        if(!AudioMuteManager.CompletelyMuted)
        {
            _instantiatedObject = GameObjectUtils.Instantiate(Resources.Load<GameObject>(_AudioPrefab));
        }
        else if(_instantiatedObject)
        {
            NGUITools.Destroy(_instantiatedObject);
        }
    }
}
