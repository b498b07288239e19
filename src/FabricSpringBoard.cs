/*
 * Replaces the scene's FabricManager with a fresh instance of the Audio or Audio_Mute resource
 * prefab, chosen by whether music and effects are both muted. Refresh runs on Awake, in edit mode
 * too, and during play again each time the complete-mute state flips. The new manager is exposed
 * through the static LastLoadedFabricManager, which OnDestroy clears.
 */
using UnityEngine;
using Fabric;
using System;

[ExecuteInEditMode]
public class FabricSpringBoard : MonoBehaviour
{
    public FabricSpringBoard()
	{
	}
	
	private void Awake()
	{
		this.Refresh();

        // Subscribes only in play mode, matching the guarded unsubscribe in OnDestroy.
        if (Application.isPlaying)
        {
            AudioMuteManager.StateChangedCallback += Refresh;
        }
	}

    public void Refresh()
    {
        FabricManager fm = GetFabricManagerInEditor();

        Debug.Log("FabricSpringBoard::Refresh");

        if (fm)
        {
            Debug.Log(fm);
            // Need to delete the freakin thing
            NGUITools.Destroy(fm.gameObject);
            // Also nulls EventManager's static instance along with the destroyed object.
            FabricUtils.ClearFabricEventManagerInstance();
            fm = null;
            Debug.Log("FabricSpringBoard::Refresh::Removing Old");
        }

        if (!fm)
        {
            Debug.Log("FabricSpringBoard::Refresh::Adding New");
            GameObject prefab = null;
            if (AudioMuteManager.CompletelyMuted)
            {
                prefab = Resources.Load("Audio_Mute", typeof(GameObject)) as GameObject;
                Debug.Log("FabricSpringBoard::Refresh::Adding Muted");
            }
            else
            {
                prefab = Resources.Load("Audio", typeof(GameObject)) as GameObject;
                Debug.Log("FabricSpringBoard::Refresh::Adding Normal");
            }

            // A missing resource leaves LastLoadedFabricManager unchanged.
            if (prefab)
            {
                GameObject prefabInstance = UnityEngine.Object.Instantiate(prefab) as GameObject;
                LastLoadedFabricManager = prefabInstance.GetComponent<FabricManager>();
            }
        }
        else
        {
            LastLoadedFabricManager = fm;
        }
    }

    public static FabricManager LastLoadedFabricManager { get; set; }

    void OnDestroy()
    {
        LastLoadedFabricManager = null;

        if (Application.isPlaying)
        {
            AudioMuteManager.StateChangedCallback -= Refresh;
        }
    }

    public static FabricManager GetFabricManagerInEditor()
    {
        FabricManager[] fabricManagers = Resources.FindObjectsOfTypeAll(typeof(FabricManager)) as FabricManager[];
        for (int i = 0; i < fabricManagers.Length; i++)
        {
            // FindObjectsOfTypeAll also returns hidden objects; ones flagged exactly
            // HideInHierarchy are skipped, and the first remaining match is returned.
            if (fabricManagers[i].gameObject != null && fabricManagers[i].hideFlags != HideFlags.HideInHierarchy)
                return fabricManagers[i];
        }
        return null;
    }

}
