/*
 * Loads scene events into a dictionary keyed by id and also groups their ids by UI screen, so a
 * caller can ask for the n-th event of a UiId. Each group keeps file order, and GetSceneEventId's
 * index counts in that order. Two static converters turn stored integers into SceneEventType and
 * SpeakerType, and unknown integers become InvalidType.
 */
using System;
using System.Collections.Generic;
using static CommonDefine;

public class SceneEventDataDb 
{
	public long id;
	public int uiId;
	public int index;
	public int eventType;
	public int leftSpeakerType;
	public int leftSpeakerId;
	public int rightSpeakerType;
	public int rightSpeakerId;
	public long startEventId;
	public long endEventId;

	public SceneEventDataDb()
	{
	}
}

public class SceneEventDbMgr : DbMgr
{
	private static SceneEventDbMgr _instance;

	private List<SceneEventDataDb>    _sceneEventDataDbList = new List<SceneEventDataDb>();

	private Dictionary<long, SceneEventDataDb> _sceneEventDataDbDic = new Dictionary<long, SceneEventDataDb>();

	private Dictionary<UiId, List<long> > _sceneEventIdDic = new Dictionary<UiId, List<long> >();

	private SceneEventDbMgr() : base(DbId.SceneEventDb)
	{
	}

	public static SceneEventDbMgr Instance {
		get {
			if (_instance == null) {
				_instance = new SceneEventDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}

	public void Init()
	{
		var filePath = ResourcesPath.GetDbPath(_dbId);
		DbLoader<SceneEventDataDb>.Load(filePath, _sceneEventDataDbList);
		foreach(var sceneEventData in _sceneEventDataDbList) {
			// An event is added to the id dictionary before the UI check, so events with an
			// invalid UI can still be found by id. They are only left out of the per-screen lists.
			_sceneEventDataDbDic.Add(sceneEventData.id, sceneEventData);

			UiId uiId = (UiId)sceneEventData.uiId;
			if(uiId == UiId.InvalidId) {
				continue;
			}

			// Ids are appended in file order. For example, events 10, 11 and 12 with the same uiId
			// give index 0 → 10, 1 → 11 and 2 → 12.
			if(_sceneEventIdDic.ContainsKey(uiId)) {
				List<long> sceneEventIdList = _sceneEventIdDic[uiId];
				sceneEventIdList.Add(sceneEventData.id);
				_sceneEventIdDic[uiId] = sceneEventIdList;
			} else {
				List<long> sceneEventIdList = new List<long>();
				sceneEventIdList.Add(sceneEventData.id);
				_sceneEventIdDic.Add(uiId, sceneEventIdList);
			}
		}
	}

	public bool IsExistSceneEventDataDb(long id)
	{
		bool isExist = true;
		// Comparing with true makes this the same as ContainsKey(id).
		return (_sceneEventDataDbDic.ContainsKey(id) == isExist);
	}

	public SceneEventDataDb GetSceneEventDataDb(long id)
	{
		SceneEventDataDb sceneEvent = _sceneEventDataDbDic[id];
		return sceneEvent;
	}

	public long GetSceneEventId(UiId uiId, int index)
	{
		// Returns -1 when the screen has no events or the index is past the end of its list. A
		// negative index is not checked and makes the list access throw.
		long sceneEventId = -1;
		if (_sceneEventIdDic.ContainsKey(uiId)) {
			var sceneEventIdList = _sceneEventIdDic[uiId];
			if(index < sceneEventIdList.Count) {
				sceneEventId = sceneEventIdList[index];
			}
		}
		return sceneEventId;
	}

	// コンバータ
	public static SceneEventType GetSceneEventType(int sceneEventTypeInt)
	{
		// Unlisted integers map to InvalidType rather than being cast, so no undefined enum value
		// comes out.
		SceneEventType sceneEventType = SceneEventType.InvalidType;
		switch(sceneEventTypeInt) {
		case (int)SceneEventType.Dialogue:
			sceneEventType = SceneEventType.Dialogue;
			break;
		case (int)SceneEventType.Indicator:
			sceneEventType = SceneEventType.Indicator;
			break;
		default:
			break;
		}
		return sceneEventType;
	}

	public static SpeakerType GetSpeakerType(int speakerTypeInt)
	{
		// Only Leader, Aide, Kaizin, Enemy and Misc are recognized, and any other integer gives
		// InvalidType.
		SpeakerType speakerType = SpeakerType.InvalidType;
		switch(speakerTypeInt) {
		case (int)SpeakerType.Leader:
			speakerType = SpeakerType.Leader;
			break;
		case (int)SpeakerType.Aide:
			speakerType = SpeakerType.Aide;
			break;
		case (int)SpeakerType.Kaizin:
			speakerType = SpeakerType.Kaizin;
			break;
		case (int)SpeakerType.Enemy:
			speakerType = SpeakerType.Enemy;
			break;
		case (int)SpeakerType.Misc:
			speakerType = SpeakerType.Misc;
			break;
		default:
			break;
		}
		return speakerType;
	}
}
