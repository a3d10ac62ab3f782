/*
 * Relays a selected tab index to _eventReceiver through Unity's SendMessage.
 */
using UnityEngine;

public class SceneTabBtListCtrl : UiCtrl
{
    public GameObject _eventReceiver;

    public void HandleSelectSceneMenuBtEvent(int index)
    {
        _eventReceiver.SendMessage("HandleSelectSceneMenuBtEvent", index);
    }
}
