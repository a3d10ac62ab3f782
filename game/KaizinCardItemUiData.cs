/*
 * Init data with no fields, used to initialise card item UI.
 */
using UnityEngine;

public class KaizinCardItemUiData : IUiInitData
{
    public KaizinCardItemUiData()
    {
    }
}
