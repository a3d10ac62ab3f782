/*
 * Base for actions recorded on the client. Each one holds an action type and an elapsed time, and
 * subclasses supply their own JSON array text through GetJsonArray.
 */
using static Entity;
using JsonFx.Json;
using System.Text;
using UnityEngine;

public abstract class ClientActionData
{
    private ClientActionType _clientActionType;

    /// <summary>
    /// Stays 0 until UpdateElapsedTime is called.
    /// </summary>
    private float _elapsedTime;

    public ClientActionData(Entity.ClientActionType clientActionType)
    {
        _clientActionType = clientActionType;
    }

    public void UpdateElapsedTime(float elapsedTime)
    {
        _elapsedTime = elapsedTime;
    }

    /// <summary>
    /// Produces "type,elapsed" with the enum as an integer. Example: type 3 at 1.5 gives "3,1.5".
    /// </summary>
    public string GetJsonArrayHead()
    {
        StringBuilder stringBuilder = new StringBuilder(1024);
        stringBuilder.Append(((int)_clientActionType).ToString());
        stringBuilder.Append(",");
        stringBuilder.Append(_elapsedTime.ToString());
        return stringBuilder.ToString();
    }

    public abstract string GetJsonArray();
}
