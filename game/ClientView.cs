/*
 * Loads view constants and attendance reward icon data from JSON resources into ClientViewConst's
 * static fields. It then initializes and activates the root UI if one is assigned. Once started,
 * it raises a view time event every second.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClientView : MonoBehaviour
{
    public GameObject _rootUi;

    public ClientView()
    {
    }

    private void Awake()
    {
    }

    private void Start()
    {
        // Sound is muted globally only when the debug setting is on and its sound flag is off;
        // otherwise the listener volume is left as is.
        if (RbDebug._setting._isDebug && RbDebug._setting._enableSound == false)
        {
            AudioListener.volume = 0.0f;
        }

        // 1秒ごとにビューのタイムイベントを発行
        InvokeRepeating("HandleTimeInterval", 0, 1);
    }

    private void Update()
    {
    }

    public void Init( RootUiData rootUiData )
    {
        string filePath = ResourcesPath.GetDataPath("ClientViewConstData");
        var json = RbResources.Instance.Load(filePath, typeof(TextAsset), false) as TextAsset;        
        ClientViewConst._data = JsonFx.Json.JsonReader.Deserialize<ClientViewConstData>(json.text);

        InitAttendRewardIconDataList();

		if( this._rootUi != null )
		{
			// The root UI controller is initialized with no argument first, and only then
			// activated with the given data.
			this._rootUi.GetComponent<RootUiCtrl>().Init( null );
			this._rootUi.GetComponent<RootUiCtrl>().ActivateAndUpdateAfterMove( rootUiData );
		}
    }

    private void InitAttendRewardIconDataList()
    {
        string filePath = ResourcesPath.GetDataPath("AttendRewardIconData");
        var json = RbResources.Instance.Load(filePath, typeof(TextAsset), false) as TextAsset;        
        // A fresh list replaces any previous one, so calling this again does not append
        // duplicates.
        ClientViewConst._attendRewardIconDataList = new List<AttendRewardIconData>();
        var attendRewardIconDataList = JsonFx.Json.JsonReader.Deserialize<AttendRewardIconData[]>(json.text);
        foreach( var column in attendRewardIconDataList )
        {
            ClientViewConst._attendRewardIconDataList.Add( column );
        }
    }

    public void HandleTimeInterval()
    {
        ClCvEventMgr.SendTimeIntervalEvent( null );
    }
}
