/*
 * Reports a click on this tab button to its list control, passing its _index.
 */
using UnityEngine;

public class SceneTabBtCtrl : UiCtrl
{
    public SceneTabBtListCtrl _sceneTabBtListCtrl;
    public int _index;

	void OnClick()
    {
        HandleClick();
    }

    protected virtual void HandleClick()
    {
        _sceneTabBtListCtrl.HandleSelectSceneMenuBtEvent(_index);
    }
}
