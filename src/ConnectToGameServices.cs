/*
 * Runs a button that signs the player in to or out of the platform game service and shows the
 * matching connect or disconnect object. Pressing the button waits half a second, then signs out
 * if connected or starts a sign-in whose callback updates the view. The isConnecting and
 * isDisconnecting flags mark a request in progress, so Update leaves the view alone. Otherwise
 * Update swaps the objects whenever the connection state no longer matches what is shown.
 */
using System.Collections;
using UnityEngine;

public class ConnectToGameServices : MonoBehaviour
{
    public GameObject _PlayStoreButton;
    public GameObject _GameCenterButton;
    public GameObject _Connect;
    public GameObject _Disconnect;

    bool isConnecting = false;
    bool isDisconnecting = false;

    public NGUIButton _Button;

    #region Events

    void Awake()
    {
        _Button.Trigger.Triggered += Redirect;
        _GameCenterButton.gameObject.SetActive(false);
        _PlayStoreButton.gameObject.SetActive(true);
    }

    void Update()
    {
        // Being connected while the connect object is still shown means the state changed
        // elsewhere, so the view is corrected here.
        if (LazilyCreatedSceneSingleton<PlatformServiceConnection>.Instance.isConnected && !isConnecting && !isDisconnecting &&
            _Connect.activeSelf)
        {
            ShowConnected();
        }
        else if (!LazilyCreatedSceneSingleton<PlatformServiceConnection>.Instance.isConnected && !isConnecting && !isDisconnecting &&
            _Disconnect.activeSelf)
        {          
            ShowDisconnected();
        }
    }

    void OnDestroy()
    {
        // Unsubscribes so the trigger stops calling Redirect on a destroyed object.
        _Button.Trigger.Triggered -= Redirect;
    }

    void OnEnable()
    {
        if (LazilyCreatedSceneSingleton<PlatformServiceConnection>.Instance.isConnected)
        {
            ShowConnected();
        }
        else
        {
            ShowDisconnected();
        }

        // The trigger is enabled only while this object is active; OnDisable turns it off again.
        if (_Button)
        {
            _Button.Trigger.triggerEnabled = true;
        }
    }

    void ShowConnected()
    {
        isConnecting = false;

        if (_Connect.activeSelf)
            _Connect.gameObject.SetActive(false);

        if (!_Disconnect.activeSelf)
            _Disconnect.gameObject.SetActive(true);
    }

    void ShowDisconnected()
    {
        isDisconnecting = false;

        if (!_Connect.activeSelf)
            _Connect.gameObject.SetActive(true);

        if (_Disconnect.activeSelf)
            _Disconnect.gameObject.SetActive(false);
    }    

    void OnDisable()
    {
        if (_Button)
        {
            _Button.Trigger.triggerEnabled = false;
        }
    }

    #endregion

    void Redirect()
    {       
        StartCoroutine(StartConnectionAction());
    }

    IEnumerator StartConnectionAction()
    {
        yield return new WaitForSeconds(0.5f);

        if (LazilyCreatedSceneSingleton<PlatformServiceConnection>.Instance.isConnected)
        {
            // After sign-out the state is read back straight away through ConnectionResult, with
            // no callback.
            isDisconnecting = true;
            LazilyCreatedSceneSingleton<PlatformServiceConnection>.Instance.Signout();

            ConnectionResult();
        }
        else
        {
            isConnecting = true;
            LazilyCreatedSceneSingleton<PlatformServiceConnection>.Instance.SignIn(ConnectionResult);
        }
    }

    void ConnectionResult()
    {
        // The request is over, whatever its result, so Update reconciles the view again.
        isConnecting = false;
        if (LazilyCreatedSceneSingleton<PlatformServiceConnection>.Instance.isConnected)
        {
            ShowConnected();
        }
        else if (!LazilyCreatedSceneSingleton<PlatformServiceConnection>.Instance.isConnected)
        {
            ShowDisconnected();
        }
    }
}
