// Plays the Unity player's part: starts the server stand-in, builds the boot scene in code, steps frames and reads typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Host
{
	const float FrameSec = 1f / 30f;
	static string s_repo;
	static string s_prefsFile;

	public static void Main(string[] args)
	{
		string repo = FindRepo();
		string prefsFile = Path.Combine(Path.GetTempPath(), "host-playerprefs-" + Guid.NewGuid().ToString("N") + ".json");
		NewProcess();
		GameServer.Start(ServerPort(repo));
		Boot(repo, prefsFile);
		Wait(3f);
		Console.Write(Show());
		Console.WriteLine("commands: tap <object>, send <object> <message> [arg], type <object> <text>, wait <seconds>, show, restart, quit");
		string line;
		while (!StandInPlayer.QuitRequested && (line = Console.ReadLine()) != null && Command(line.Trim()))
		{
		}
		StandInPlayer.Shutdown();
		GameServer.Stop();
		File.Delete(prefsFile);
	}

	/// <summary>
	/// The repository root: the folder holding game/Resources, searched upward from here.
	/// </summary>
	public static string FindRepo()
	{
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
		{
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
			{
				if (Directory.Exists(Path.Combine(d.FullName, "game", "Resources")))
				{
					return d.FullName;
				}
			}
		}
		throw new DirectoryNotFoundException("game/Resources");
	}

	/// <summary>
	/// The port of NonBundle/ClientConstData's DevServerUrl, where the client looks for the server.
	/// </summary>
	public static int ServerPort(string repo)
	{
		string json = File.ReadAllText(Path.Combine(repo, "game", "Resources", "NonBundle", "ClientConstData.json"));
		return new Uri(JsonFx.Json.JsonReader.Deserialize<ClientConstData>(json).DevServerUrl).Port;
	}

	/// <summary>
	/// Creates the boot scene's objects with the values the scene asset holds, then runs every Awake
	/// and every Start as the player does when it loads the scene. PlayerPrefs live in prefsFile.
	/// </summary>
	public static void Boot(string repo, string prefsFile)
	{
		s_repo = repo;
		s_prefsFile = prefsFile;
		StandInPlayer.Init(Path.Combine(repo, "game"), prefsFile);
		StandInPlayer.BeginScene();

		GameOption option = Add<GameOption>("GameOption");
		option._marketType = MarketType.GooglePlay;
		option._serverType = ServerType.Dev;
		option._useBundle = false;
		option._mode = "dev";
		option._version = "1.0.0";
		option._versionCodeStr = "1";

		DebugSettingCtrl debug = Add<DebugSettingCtrl>("DebugSetting");
		debug._enableSound = true;
		debug._Uuid = string.Empty;
		Add<LogSettingCtrl>("LogSetting")._logCatList = new LogCat[0];
		Add<NetworkSettingCtrl>("NetworkSetting");

		GameObject rootUi = new GameObject("RootUi");
		RootUiCtrl rootUiCtrl = rootUi.AddComponent<RootUiCtrl>();
		GameObject camera = Child(rootUi, "Camera");
		rootUiCtrl._mainCamera = camera.AddComponent<Camera>();
		camera.AddComponent<UICamera>();
		rootUiCtrl.rootAnchorTransform = Child(rootUi, "Anchor").transform;
		rootUiCtrl._appBgTx = Child(rootUi, "AppBg").AddComponent<UITexture>();
		rootUiCtrl._loadingBackTx = Child(rootUi, "LoadingBack").AddComponent<UITexture>();
		rootUiCtrl._sceneChangeScreenSp = Child(rootUi, "SceneChangeScreen").AddComponent<UISprite>();
		rootUiCtrl._uiSlot = Child(rootUiCtrl.rootAnchorTransform.gameObject, "UiSlot");
		rootUiCtrl._topBottomMenuUiSlot = Child(rootUiCtrl.rootAnchorTransform.gameObject, "TopBottomMenuUiSlot");
		rootUiCtrl._sceneEventUiSlot = Child(rootUiCtrl.rootAnchorTransform.gameObject, "SceneEventUiSlot");
		rootUiCtrl._popUpUiSlot = Child(rootUiCtrl.rootAnchorTransform.gameObject, "PopUpUiSlot");
		rootUiCtrl._pushMsgUiSlot = Child(rootUiCtrl.rootAnchorTransform.gameObject, "PushMsgUiSlot");
		rootUiCtrl._bundleDownloadUiSlot = Child(rootUiCtrl.rootAnchorTransform.gameObject, "BundleDownloadUiSlot");

		ClientViewSettingCtrl viewSetting = Add<ClientViewSettingCtrl>("ClientViewSetting");
		viewSetting._rootUiCtrl = rootUiCtrl;
		viewSetting._LogoPlayTime = 0f;
		viewSetting._AutoControlTimeScale = 1f;
		viewSetting._reelSpeed = 1f;
		viewSetting._reelSpeedBymaximumModeLvList = new float[] { 1f, 1f, 1f, 1f, 1f, 1f };
		viewSetting._reelBlurAmountByMaximumModeLvList = new int[6];
		viewSetting._reelSpeedByNewNormalMode = 20f;
		viewSetting._notFoundHeroPortraidColorRgb = new float[] { 0.5f, 0.5f, 0.5f };
		viewSetting._cmNewUiSetting = new ConquestMachNewUiSetting();
		viewSetting._smUiCommonSetting = new SlotMachUiCommonSetting();
		viewSetting._connectingIconSpeed = 1f;
		viewSetting._missionSelectSwipeSpeed = 2000f;
		viewSetting._missionSelectSwipeDist = 60f;
		viewSetting._missionSelectSwipeIgnoreDist = 10f;
		viewSetting._displayTimeForMsgPopUpUi = 2f;
		viewSetting._DisplayConnectingUiTime = 0.5f;
		viewSetting._tickerLabelInterval = 1f;
		viewSetting._tickerSpeed = 1f;
		viewSetting._empireBankDetail = "[]";
		ClientViewColorSettingCtrl colorSetting = Add<ClientViewColorSettingCtrl>("ClientViewColorSetting");
		colorSetting._rootUiCtrl = rootUiCtrl;
		foreach (FieldInfo field in typeof(ClientViewColorSettingCtrl).GetFields())
		{
			if (field.FieldType == typeof(Color))
			{
				field.SetValue(colorSetting, Color.white);
			}
		}
		ClientViewSetupData setupData = Add<ClientViewSetupData>("ClientViewSetupData");
		setupData._soundOn = setupData._sfxOn = setupData._hudOn = true;

		SoundMgrCtrl sound = Add<SoundMgrCtrl>("SoundMgr");
		foreach (FieldInfo field in typeof(SoundMgrCtrl).GetFields())
		{
			if (field.FieldType == typeof(AudioSource))
			{
				field.SetValue(sound, Child(sound.gameObject, field.Name).AddComponent<AudioSource>());
			}
		}
		sound._sfxAudioList = new List<AudioSource>();

		RbSceneEventSettingCtrl sceneEvent = Add<RbSceneEventSettingCtrl>("RbSceneEventSetting");
		sceneEvent._alloutSceneEventResId = string.Empty;
		sceneEvent._area1_Stage_Events = sceneEvent._area2_Stage_Events = sceneEvent._area3_Stage_Events = new AreaStageSceneEventInfo[0];
		sceneEvent._area4_Stage_Events = sceneEvent._area5_Stage_Events = new AreaStageSceneEventInfo[0];
		sceneEvent._subEventResIdList = new[] { "HomeTutorial", "GachaTutorial", "HomeMenuTutorial", "DnaPvpTutorial" };

		Add<SfxManager>("SfxManager");
		BundleCachingLoader loader = Add<BundleCachingLoader>("BundleCachingLoader");
		loader._useLocalBundle = false;
		loader._sleepLimitSec = 3600;
		loader._bundleLoadCountAtOnce = 10;
		loader._preloadBundleList = new List<string>();
		loader._resourceTableBundle = new BundleCachingLoader.BundleInfo("resource_table", -1);
		GameWebLauncher web = Add<GameWebLauncher>("GameWebLauncher");
		web.bgCollider = Child(web.gameObject, "Bg").AddComponent<BoxCollider>();
		Add<AndroidToUnity>("AndroidToUnity");

		NetworkSystemBehavior network = Add<NetworkSystemBehavior>("NetworkSystemBehavior");
		network._reqTimeOutSec = 20f;
		ClientView clientView = Add<ClientView>("ClientView");
		clientView._rootUi = rootUi;
		Client client = Add<Client>("Client");
		client._clientView = clientView.gameObject;
		client._networkSystemBehavior = network.gameObject;

		StandInPlayer.LoadScene();
	}

	static Dictionary<FieldInfo, object> s_freshValues;

	/// <summary>
	/// What a new process of the app starts without: the handlers an earlier run registered in the
	/// game's static events (a restart in this process would otherwise still call them), and the
	/// values its static flags and counters had before the first run (a request still in flight
	/// would otherwise hold back every later one). The first call notes those values.
	/// </summary>
	public static void NewProcess()
	{
		bool first = s_freshValues == null;
		if (first)
		{
			s_freshValues = new Dictionary<FieldInfo, object>();
		}
		foreach (Type type in typeof(Client).Assembly.GetTypes())
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (field.IsLiteral || field.IsInitOnly || type.ContainsGenericParameters)
				{
					continue;
				}
				if (typeof(Delegate).IsAssignableFrom(field.FieldType))
				{
					field.SetValue(null, null);
				}
				else if (field.FieldType.IsValueType || field.FieldType == typeof(string))
				{
					if (first)
					{
						s_freshValues[field] = field.GetValue(null);
					}
					else
					{
						field.SetValue(null, s_freshValues[field]);
					}
				}
			}
		}
	}

	static T Add<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Runs one typed command; false on quit.
	/// </summary>
	public static bool Command(string line)
	{
		string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return true;
		}
		GameObject go = (words.Length > 1) ? Find(words[1]) : null;
		switch (words[0])
		{
			case "quit":
				return false;
			case "wait":
				float seconds;
				if (words.Length > 1 && float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
				{
					Wait(seconds);
					// a player waits for the server's answer: a wait that ends before it is in plays on until it is (at most the client's timeout), then as long again
					if (HTTP.Request.InFlight > 0)
					{
						for (float t = 0f; HTTP.Request.InFlight > 0 && t < NetworkSystemBehavior._inst._reqTimeOutSec; t += FrameSec)
						{
							Wait(FrameSec);
						}
						Wait(seconds);
					}
				}
				else
				{
					Report(false, line);
				}
				return true;
			case "show":
				Console.Write(Show());
				return true;
			case "restart":
				// the player quits and starts the app again: PlayerPrefs stay, the server keeps its state
				StandInPlayer.Shutdown();
				NewProcess();
				Boot(s_repo, s_prefsFile);
				Wait(3f);
				Console.Write(Show());
				return true;
			case "tap":
				Report(go != null && UICamera.Tap(go), line);
				break;
			case "type":
				// as a player does: clears what the input holds (a prompt, an old entry), then types
				UIInput input = (go != null) ? go.GetComponent<UIInput>() : null;
				Report(input != null && words.Length > 2 && UICamera.Type(go, new string('\b', input.text.Length) + words[2]), line);
				break;
			case "send":
				string[] message = (words.Length > 2) ? words[2].Split(new[] { ' ' }, 2) : new string[0];
				Report(go != null && message.Length > 0, line);
				if (go != null && message.Length > 0)
				{
					int number;
					object arg = (message.Length < 2) ? null : int.TryParse(message[1], out number) ? number : message[1];
					StandInPlayer.SendMessage(go, message[0], arg);
				}
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				return true;
		}
		Wait(FrameSec);
		return true;
	}

	static void Report(bool done, string line)
	{
		if (!done)
		{
			Console.WriteLine("not done: " + line);
		}
	}

	/// <summary>
	/// Steps frames for seconds, at the pace of the clock as the player does.
	/// </summary>
	public static void Wait(float seconds)
	{
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		for (float t = 0f; t < seconds; t += FrameSec)
		{
			StandInPlayer.Frame(FrameSec);
			int ahead = (int)((t + FrameSec) * 1000f - clock.ElapsedMilliseconds);
			if (ahead > 0)
			{
				System.Threading.Thread.Sleep(ahead);
			}
		}
	}

	/// <summary>
	/// The active object whose path ends with path (names joined by '/', "(Clone)" optional, "#n" for the n-th of identical siblings).
	/// </summary>
	public static GameObject Find(string path)
	{
		foreach (Transform t in Active())
		{
			if (("/" + PathOf(t)).Replace("(Clone)", "").EndsWith("/" + path.Replace("(Clone)", "")))
			{
				return t.gameObject;
			}
		}
		return null;
	}

	static List<Transform> Active()
	{
		List<Transform> list = new List<Transform>();
		foreach (GameObject root in StandInPlayer.Roots)
		{
			foreach (Transform t in root.GetComponentsInChildren<Transform>())
			{
				list.Add(t);
			}
		}
		return list;
	}

	static string PathOf(Transform t)
	{
		return (t.parent == null) ? t.name : PathOf(t.parent) + "/" + t.name + Nth(t);
	}

	/// <summary>
	/// Tells identical siblings (the rows of a list) apart: the second of a name is "#2", the third "#3".
	/// </summary>
	static string Nth(Transform t)
	{
		int n = 0;
		foreach (Transform sibling in t.parent)
		{
			n += (sibling.name == t.name) ? 1 : 0;
			if (sibling == t)
			{
				break;
			}
		}
		return (n > 1) ? "#" + n : string.Empty;
	}

	/// <summary>
	/// The active UI: each shown controller, what can be tapped and the label texts, by path.
	/// </summary>
	public static string Show()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		foreach (Transform t in Active())
		{
			UILabel label = t.GetComponent<UILabel>();
			bool tappable = false;
			List<string> ctrls = new List<string>();
			foreach (MonoBehaviour mb in t.GetComponents<MonoBehaviour>())
			{
				if (mb is UiCtrl)
				{
					ctrls.Add(mb.GetType().Name);
				}
				tappable |= mb.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null;
			}
			if (ctrls.Count > 0 || tappable || (label != null && !string.IsNullOrEmpty(label.text)))
			{
				sb.Append(PathOf(t));
				if (ctrls.Count > 0)
				{
					sb.Append(" [" + string.Join(", ", ctrls) + "]");
				}
				if (tappable)
				{
					sb.Append(" (tap)");
				}
				if (label != null && !string.IsNullOrEmpty(label.text))
				{
					sb.Append(" \"" + label.text + "\"");
				}
				sb.AppendLine();
			}
		}
		return sb.ToString();
	}
}
