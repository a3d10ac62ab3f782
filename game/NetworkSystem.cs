/*
 * Lazily created singleton that forwards each ClientResource to a transport chosen once in Init.
 * That transport is the NetworkSystemBehavior component on the given GameObject, or an in-memory
 * NetworkSystemBehaviorDebug when debug mode with custom receive data is on. Init must run before
 * Request, since _behavior stays null until then.
 */
using UnityEngine;
using HTTP;

public class NetworkSystem
{
    public static NetworkSystem instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new NetworkSystem();
            }

            return s_instance;
        }
    }


    public void Init(GameObject networkSystemGo)
    {
        _networkSysemGo = networkSystemGo;

        _behavior = CreateBehavior();
    }


    public virtual void Request(ClientResource res)
    {
        _behavior.Request(res);
    }


    private INetworkSystemBehavior CreateBehavior()
    {
        INetworkSystemBehavior networkBeh = null;

        if (RbDebug._setting._isDebug && RbDebug._setting._useCustomRecvData)
        {
            networkBeh = new NetworkSystemBehaviorDebug();
        }
        else
        {
            networkBeh = _networkSysemGo.GetComponent<NetworkSystemBehavior>(); 
        }

        return networkBeh;
    }


    /// <summary>
    /// Only in debug custom-data mode does the transport accept canned replies; otherwise the call
    /// does nothing.
    /// </summary>
    public void UpdateCustomResData(CustomResData customResData)
    {
        if (RbDebug._setting._isDebug && RbDebug._setting._useCustomRecvData)
        {
            NetworkSystemBehaviorDebug behDebug = _behavior as NetworkSystemBehaviorDebug;

            behDebug.UpdateCustomResData(customResData);
        }
    }


    private static NetworkSystem s_instance;

    protected GameObject _networkSysemGo;

    protected INetworkSystemBehavior _behavior;
}
