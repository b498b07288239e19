/*
 * On Awake, takes each GameObjectStateEnforcer that GameObjectUtils returns and activates its
 * object only when its runtime start state is ENABLED, deactivating it otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameObjectStateController : MonoBehaviour
{
    void Awake()
    {
        EnforceAllStartStates();
    }

    public static void EnforceAllStartStates()
    {
        List<GameObjectStateEnforcer> enforcers = GameObjectUtils.GetAllObjectsOfType<GameObjectStateEnforcer>();

        for (int i = 0; i < enforcers.Count; i++)
        {
            enforcers[i].gameObject.SetActive(enforcers[i]._RuntimeStartState == GameObjectStateEnforcer.State.ENABLED);
        }
    }
}
