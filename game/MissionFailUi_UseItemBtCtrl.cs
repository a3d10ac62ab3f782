/*
 * Button handler whose OnClick body is empty, so clicks do nothing.
 */
using UnityEngine;

public class MissionFailUi_UseItemBtCtrl : MonoBehaviour
{
    public MissionFailUiCtrl _missionFailUiCtrl;

    void OnClick()
    {
        // 現状は寄り道用のアイテムとかできてないので、押下不能に. 
    }
}
