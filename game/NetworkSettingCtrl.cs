/*
 * Component that registers itself as NetworkConst._setting when it awakes.
 */
using UnityEngine;


public class NetworkSettingCtrl : MonoBehaviour {

    private void Awake()
    {
        NetworkConst._setting = this;
    }
}
