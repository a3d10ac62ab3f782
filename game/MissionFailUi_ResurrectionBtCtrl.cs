/*
 * Button handler whose OnClick body is empty, so clicks do nothing.
 */
using UnityEngine;

public class MissionFailUi_ResurrectionBtCtrl : MonoBehaviour
{
    public MissionFailUiCtrl _missionFailUiCtrl;


    void OnClick()
    {
        // 現状は課金番とかできてないので、押下不能に. 
    }
}
