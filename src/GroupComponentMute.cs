/*
 * Copies the chosen mute flag onto the sibling GroupComponent's Mute every frame, so changes take
 * effect without any callback.
 */
using Fabric;
using UnityEngine;

[RequireComponent( typeof( GroupComponent ) )]
public class GroupComponentMute : MonoBehaviour
{
    public AudioMuteManager.MuteType _Type;

    GroupComponent _group;

    void Awake()
    {
        _group = GetComponent<GroupComponent>();
    }

    void Update()
    {
        _group.Mute = AudioMuteManager.GetMutedState( _Type );
    }
}
