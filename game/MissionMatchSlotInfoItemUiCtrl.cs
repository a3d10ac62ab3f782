/*
 * Holds one info row's description label and icon sprites, which MissionMatchSlotInfoUiCtrl fills.
 */
using UnityEngine;


public class MissionMatchSlotInfoItemUiCtrl : MonoBehaviour
{
    public UILabel _descLb;
    public UISprite[] _spriteList;
}
