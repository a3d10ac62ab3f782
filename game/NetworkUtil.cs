/*
 * Declares a contract for sending a client resource as a request, and the callback signature for
 * handling responses.
 */
using UnityEngine;

// =========================
// インターフェース
// =========================
#region Interface
public interface INetworkSystemBehavior
{
    /// <summary>
    /// リクエストを投げる
    /// </summary>
    void Request(ClientResource res);
}

/// <summary>
/// Handler invoked with the Response to a request.
/// </summary>
public delegate void OnRecvCallback(Response response);
#endregion Interface
