/*
 * Runs a scripted scene event as a chain of commands shown on a dialogue overlay.
 * UpdateAndActivate resets the UI and state, UpdateData places the command cursor, and
 * ProgressCommand advances `_curCommandId` and hands the command to UpdateUi, which dispatches on
 * its type. Image, black-screen, comment and some sfx commands advance at once. Dialogue waits for
 * the continue button, indicators wait for a button press, and move-UI, timed sfx and misc
 * commands advance from callbacks. Running past the last index ends the event through
 * StopSceneEvent, and the skip button jumps to the next skip point or ends the event early.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

public class SceneEventCommandExecuteUiCtrl : UiCtrl
{
	public SceneEventUiNewCtrl _owner;

	/// <summary>
	/// Created in Init, so Init must run before any misc command executes.
	/// </summary>
	private SceneEventMiscCmdExcecutor _miscCmdExec;

	private SceneEventDialogueFormatter _dialogueFormatter;

	public GameObject _dialougeUi;

	public UISprite _blackScreenSp;

	public UITexture _leftPortraitTx;

	public GameObject _leftSpeakerNameLb;

	public GameObject _leftSpeakerNameBg;

	public GameObject _leftDialogueLb;

	public GameObject _leftDialogueLbShadow;

	public UISprite _leftContinueSp;

	public UITexture _rightPortraitTx;

	public GameObject _rightSpeakerNameLb;

	public GameObject _rightSpeakerNameBg;

	public GameObject _rightDialogueLb;

	public GameObject _rightDialogueLbShadow;

	public UISprite _rightContinueSp;

	public UITexture _bgTex;

	public UISprite _shadeSp;

	public UISprite _screenSprite;

	public UITexture _screenTexture;

	public UISprite _screenSpriteForFadeOut;

	public UITexture _screenTextureForFadeOut;

	public GameObject _continueBt;

	public GameObject _skipBt;

	public GameObject _dialogueBoxBg;

	public Collider _screenBtCol;

	public Collider _prohibitCol;

	public SfxUiCtrl[] _sfxUiList;

	/// <summary>
	/// -1 means no sfx channel is in use; otherwise 0 or 1, the index into `_sfxUiList` that
	/// StartSfx last started.
	/// </summary>
	private int _currentSfxChannel;

	/// <summary>
	/// Non-null while the current dialogue line is still typing. The continue button finishes the
	/// text if this is set and advances otherwise; Unity's equality treats a destroyed component as
	/// null.
	/// </summary>
	private TypewriterEffect _typewriterEffect;

	private TypewriterEffect _typewriterEffectShadow;

	private UILabel _typewriterEffLb;

	private UILabel _typewriterEffLbShadow;

	/// <summary>
	/// Captured once in Awake so each line's portrait offset is added to a fixed base instead of
	/// piling up from line to line.
	/// </summary>
	private Vector3 _leftPortraitTxOrigPos;

	private Vector3 _rightPortraitTxOrigPos;

	private bool _isSubEvent;

	private CallbackType _deactivateCb;

	[HideInInspector]
	public bool _isWaitCmdEndCondition_UiIndicate;

	private SceneEventIndicatedTarget _curActiveIndicator;

	[HideInInspector]
	public bool _lastButtonIndicatorTriggered;

	public bool _isIdle;

	public bool _isProcessingServerReward;

	private bool _skipButtonClicked;

	/// <summary>
	/// Full text of the current line, written back to both labels when the player cuts the typing
	/// short.
	/// </summary>
	private string _typeWritterEffStr = string.Empty;

	/// <summary>
	/// -1 means no event is running; StopSceneEvent does nothing in that state.
	/// </summary>
	private int _sceneEventId = -1;

	/// <summary>
	/// Index into the event's commandList. It sits one below the command to run, so
	/// ProgressCommand's increment lands on it; -1 starts at command 0.
	/// </summary>
	private long _curCommandId = -1L;

	/// <summary>
	/// Highest valid index, commandList.Count - 1; ProgressCommand stops the event once the cursor
	/// passes it.
	/// </summary>
	private long _lastCommandId = -1L;

	public void Awake()
	{
		_leftPortraitTxOrigPos = _leftPortraitTx.cachedTransform.localPosition;
		_rightPortraitTxOrigPos = _rightPortraitTx.cachedTransform.localPosition;
	}

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
		_miscCmdExec = new SceneEventMiscCmdExcecutor(this);
		_dialogueFormatter = new SceneEventDialogueFormatter(this);
	}

	public void SetOwner(SceneEventUiNewCtrl owner)
	{
		_owner = owner;
	}

	public RbSceneEvent GetCurrrentSceneEvent()
	{
		RbSceneEvent result = null;
		if (_sceneEventId >= 0)
		{
			result = RbSceneEventMgr._setting.GetSceneEvent(_sceneEventId, _isSubEvent);
		}
		return result;
	}

	public int GetCurrentSceneEventId()
	{
		return _sceneEventId;
	}

	public RbCommand GetCurrentCommand()
	{
		if (_sceneEventId >= 0)
		{
			RbSceneEvent sceneEvent = RbSceneEventMgr._setting.GetSceneEvent(_sceneEventId, _isSubEvent);
			RbCommand result = null;
			// Returns null when the cursor is past the end of the list or the event cannot be
			// found.
			if (sceneEvent != null && _curCommandId < sceneEvent.commandList.Count)
			{
				result = sceneEvent.commandList[(int)_curCommandId];
			}
			return result;
		}
		return null;
	}

	/// <summary>
	/// Looks one past the cursor; used to find the last command and a skip point directly ahead.
	/// </summary>
	private RbCommand GetNextCommand()
	{
		if (_sceneEventId >= 0)
		{
			RbSceneEvent sceneEvent = RbSceneEventMgr._setting.GetSceneEvent(_sceneEventId, _isSubEvent);
			long num = _curCommandId + 1;
			RbCommand result = null;
			if (sceneEvent != null && num < sceneEvent.commandList.Count)
			{
				result = sceneEvent.commandList[(int)num];
			}
			return result;
		}
		return null;
	}

	private void InitStateVariablesOnStart()
	{
		_isWaitCmdEndCondition_UiIndicate = false;
		_skipButtonClicked = false;
		_isProcessingServerReward = false;
		_lastButtonIndicatorTriggered = false;
	}

	/// <summary>
	/// Unlike the start reset, this leaves `_lastButtonIndicatorTriggered` set after the event
	/// ends, until the next start clears it.
	/// </summary>
	private void InitStateVariablesOnEnd()
	{
		_isWaitCmdEndCondition_UiIndicate = false;
		_skipButtonClicked = false;
		_isProcessingServerReward = false;
	}

	/// <summary>
	/// Order matters: `_isSubEvent` must be set before UpdateData, which looks the event up with
	/// it. `_deactivateCb` must be stored before ProgressCommand, because an event with no commands
	/// stops at once and calls it.
	/// </summary>
	public void UpdateAndActivate(int sceneEventId, CallbackType deactivateCb, int startCmdId = -1, bool isSubEvent = false)
	{
		RbSceneEvent sceneEvent = RbSceneEventMgr._setting.GetSceneEvent(sceneEventId, isSubEvent);
		Activate();
		// Skip is hidden for events that cannot be skipped, except in dev mode. UpdateDialogueUi
		// may turn it on again under the same condition.
		if (!RbDebug._setting._IsDevMode && sceneEvent != null && !sceneEvent.skipable)
		{
			_skipBt.SetActive(false);
		}
		ClientViewConst._setting._isSceneEventActivity = true;
		_isSubEvent = isSubEvent;
		HideUiOnEventStart();
		InitStateVariablesOnStart();
		// Marks no sfx channel in use, so the first sfx uses channel 0 and dialogue shows the
		// shade.
		_currentSfxChannel = -1;
		_isIdle = false;
		_shadeSp.enabled = true;
		_screenBtCol.enabled = true;
		_prohibitCol.enabled = false;
		if (_blackScreenSp != null)
		{
			_blackScreenSp.enabled = false;
		}
		RbSceneEventMgr.ClearTranslationDialogue();
		RbSceneEventMgr.ClearDialogueKorList();
		UpdateData(sceneEventId, startCmdId);
		_deactivateCb = deactivateCb;
		ProgressCommand();
	}

	public void UpdateData(int sceneEventId, int startCmdId = -1)
	{
		_sceneEventId = sceneEventId;
		RbSceneEvent sceneEvent = RbSceneEventMgr._setting.GetSceneEvent(_sceneEventId, _isSubEvent);
		KaizinType leaderKaizinType = ClCvCommonInterface.Instance._clCtrl.GetLeaderKaizinType();
		// With no leader type, Super is used for speaker names in this event.
		if (leaderKaizinType == KaizinType.InvalidType)
		{
			leaderKaizinType = KaizinType.Super;
		}
		if (sceneEvent != null)
		{
			sceneEvent.leaderKaizinType = leaderKaizinType;
		}
		_curCommandId = -1L;
		// For example, startCmdId 3 sets the cursor to 2, and the first ProgressCommand runs
		// command 3.
		if (startCmdId >= 0)
		{
			_curCommandId = startCmdId - 1;
		}
		if (sceneEvent != null)
		{
			_lastCommandId = sceneEvent.commandList.Count - 1;
		}
	}

	/// <summary>
	/// Clears dialogue widgets and popups before each command. A skip point is passed over in
	/// normal play and runs only when the skip button forces it.
	/// </summary>
	public void UpdateUi(bool forceExecuteSkipPoint = false)
	{
		RbSceneEvent sceneEvent = RbSceneEventMgr._setting.GetSceneEvent(_sceneEventId, _isSubEvent);
		if (sceneEvent == null)
		{
			return;
		}
		RbCommand rbCommand = sceneEvent.commandList[(int)_curCommandId];
		_prohibitCol.enabled = false;
		CloseActivatedPopup();
		HideDialogueUi(rbCommand);
		if (!forceExecuteSkipPoint && rbCommand.isSkipPoint)
		{
			ProgressCommand();
		}
		else
		{
			UpdateCommand(sceneEvent, rbCommand);
		}
	}

	/// <summary>
	/// A type not listed here runs nothing and never calls ProgressCommand, so the event waits.
	/// </summary>
	private void UpdateCommand(RbSceneEvent sceneEvent, RbCommand command)
	{
		if (command.type == RbCmdType.DIALOGUE)
		{
			UpdateDialogueUi(sceneEvent, command);
		}
		else if (command.type == RbCmdType.SHOW_IMAGE)
		{
			UpdateShowImageUI(sceneEvent, command);
		}
		else if (command.type == RbCmdType.SHOW_SFX)
		{
			UpdateSfx(sceneEvent, command);
		}
		else if (command.type == RbCmdType.UI_INDICATE)
		{
			UpdateUiIndicate(sceneEvent, command);
		}
		else if (command.type == RbCmdType.MOVE_UI)
		{
			UpdateMoveUi(sceneEvent, command);
		}
		else if (command.type == RbCmdType.COMMENT)
		{
			UpdateComment(sceneEvent, command);
		}
		else if (command.type == RbCmdType.MISC_CMD)
		{
			UpdateMiscCmd(sceneEvent, command);
		}
		else if (command.type == RbCmdType.BLACK_SCREEN)
		{
			UpdateBlackScreen(sceneEvent, command);
		}
	}

	public void ProgressCommand()
	{
		// In debug mode with a jump target set, the cursor is set to that target instead of being
		// incremented.
		if (RbDebug._setting._isDebug && RbDebug._setting._commandToJump != -1)
		{
			_curCommandId = RbDebug._setting._commandToJump;
		}
		else
		{
			_curCommandId++;
		}
		// Going past `_lastCommandId` ends the event with cleared left at true.
		if (_curCommandId <= _lastCommandId)
		{
			UpdateUi();
		}
		else
		{
			StopSceneEvent();
		}
	}

	/// <summary>
	/// Returns the first skip point strictly after the cursor, or -1 if there is none. For example,
	/// with the cursor at 4 and skip points at 2 and 7, it returns 7.
	/// </summary>
	private int GetSkipPoint()
	{
		int result = -1;
		RbSceneEvent currrentSceneEvent = GetCurrrentSceneEvent();
		if (currrentSceneEvent != null)
		{
			for (int i = 0; i < currrentSceneEvent.commandList.Count; i++)
			{
				if (i > _curCommandId)
				{
					RbCommand rbCommand = currrentSceneEvent.commandList[i];
					if (rbCommand.isSkipPoint)
					{
						result = i;
						break;
					}
				}
			}
		}
		return result;
	}

	public void StopSceneEvent(bool cleared = true, bool isSkipped = false)
	{
		// The guard makes repeat calls do nothing, because `_sceneEventId` is reset to -1 below.
		if (!(_owner == null) && _sceneEventId != -1)
		{
			InitStateVariablesOnEnd();
			_screenSprite.enabled = false;
			_screenTexture.enabled = false;
			if (cleared)
			{
				// Has to run before `_sceneEventId` is cleared, since the id is passed to the
				// owner.
				_owner.CheckSceneEventClear(_sceneEventId, _isSubEvent, isSkipped);
			}
			_curCommandId = -1L;
			_sceneEventId = -1;
			SfxUiCtrl[] sfxUiList = _sfxUiList;
			foreach (SfxUiCtrl sfxUiCtrl in sfxUiList)
			{
				sfxUiCtrl.StopSfx();
			}
			// The caller's callback runs before the owner is told the event ended.
			if (_deactivateCb != null)
			{
				_deactivateCb();
			}
			_owner.OnSceneEventEnd(cleared, _isProcessingServerReward);
			if (_curActiveIndicator != null && ((Component)_curActiveIndicator).gameObject.activeInHierarchy)
			{
				_curActiveIndicator.StopIndicate();
			}
			Deactivate();
			ClientViewConst._setting._isSceneEventActivity = false;
			RbResources.Instance.UnloadUnusedAssets();
		}
	}

	/// <summary>
	/// While an indicator is waiting, any press other than skip completes it and advances. A skip
	/// press clears the indicator without advancing, then goes on to the skip logic. The continue
	/// button finishes typing on its first press and advances on the next; other senders are
	/// ignored.
	/// </summary>
	public override void DefaultButtonHandler(UiCtrl sender)
	{
		if (_isIdle)
		{
			_isIdle = false;
		}
		RbCommand currentCommand = GetCurrentCommand();
		if (_isWaitCmdEndCondition_UiIndicate)
		{
			if (!((Object)((Component)sender).gameObject).Equals(_skipBt))
			{
				CompleteWaitCmdEndCondition_UiIndicate();
				return;
			}
			CompleteWaitCmdEndCondition_UiIndicate(false);
		}
		if (((Object)((Component)sender).gameObject).Equals(_skipBt))
		{
			_skipButtonClicked = true;
			int skipPoint = GetSkipPoint();
			if (skipPoint >= 0)
			{
				// The cursor lands on the skip point itself, and forceExecuteSkipPoint makes
				// UpdateUi run it instead of passing over it.
				_curCommandId = skipPoint;
			}
			else
			{
				StopSceneEvent(true, true);
				return;
			}
			bool forceExecuteSkipPoint = true;
			UpdateUi(forceExecuteSkipPoint);
		}
		else
		{
			if (!((Object)((Component)sender).gameObject).Equals(_continueBt))
			{
				return;
			}
			if (_typewriterEffect != null)
			{
				Object.Destroy(_typewriterEffect);
				Object.Destroy(_typewriterEffectShadow);
				_typewriterEffLb.text = _typeWritterEffStr;
				_typewriterEffLbShadow.text = _typeWritterEffStr;
			}
			else
			{
				ProgressCommand();
			}
		}
	}

	/// <summary>
	/// Closes an open level-up popup so it does not cover the event.
	/// </summary>
	private void CloseActivatedPopup()
	{
		RootUiCtrl rootUiCtrl = GetRootUiCtrl();
		if (rootUiCtrl != null)
		{
			PopUpUiManager componentInChildren = rootUiCtrl._popUpUiSlot.GetComponentInChildren<PopUpUiManager>();
			if (componentInChildren != null)
			{
				UiCtrl childUiCtrl = componentInChildren.GetChildUiCtrl(UiId.PopUpUi_LvUp);
				if (childUiCtrl != null && ((object)childUiCtrl).GetType() == typeof(LvUpUiCtrl))
				{
					childUiCtrl.Deactivate();
				}
			}
		}
	}

	private void HideDialogueUi(RbCommand command)
	{
		_leftPortraitTx.enabled = false;
		_rightPortraitTx.enabled = false;
		_leftSpeakerNameLb.SetActive(false);
		_leftSpeakerNameBg.SetActive(false);
		_leftDialogueLb.SetActive(false);
		_leftDialogueLbShadow.SetActive(false);
		_leftContinueSp.enabled = false;
		_rightSpeakerNameLb.SetActive(false);
		_rightSpeakerNameBg.SetActive(false);
		_rightDialogueLb.SetActive(false);
		_rightDialogueLbShadow.SetActive(false);
		_rightContinueSp.enabled = false;
		// The dialogue box background stays up when the command is dialogue, since
		// UpdateDialogueUi shows it again.
		if (command.type != RbCmdType.DIALOGUE)
		{
			_dialogueBoxBg.SetActive(false);
		}
	}

	private void HideUiOnEventStart()
	{
	}

	private void HandleResEquippedCostumeDataEvent(EventArgs eventArgs)
	{
		ProgressCommand();
	}

	private void UpdateDialogueUi(RbSceneEvent sceneEvent, RbCommand command)
	{
		_screenBtCol.enabled = true;
		// The shade is shown only when no sfx is playing.
		if (_currentSfxChannel == -1)
		{
			_shadeSp.enabled = true;
		}
		else
		{
			_shadeSp.enabled = false;
		}
		// Skip is turned on only when the next command is not a skip point, and only in dev mode
		// or for skippable events.
		if (!CheckIfPrevSkipPoint() && (RbDebug._setting._IsDevMode || sceneEvent.skipable))
		{
			_skipBt.SetActive(true);
		}
		_dialogueBoxBg.SetActive(true);
		// speakerId indexes the event's speakerList, so it must be a valid index there.
		SpeakerInfo speakerInfo = sceneEvent.speakerList[command.speakerId];
		string portraitPath = string.Empty;
		string speakerName = string.Empty;
		bool isPreLoginEvent = sceneEvent.isPreLoginEvent;
		float portraitOffsetX = 0f;
		portraitPath = SceneEventUiNewCtrl.GetPortraitPath(speakerInfo.speakerSide, speakerInfo.speakerType, speakerInfo.speakerId, (int)command.dialogueInfo.expression, out portraitOffsetX);
		speakerName = SceneEventUiNewCtrl.GetSpeakerName(speakerInfo.speakerType, speakerInfo.speakerId, sceneEvent.leaderKaizinType, isPreLoginEvent);
		UITexture portraitTx = ((speakerInfo.speakerSide == SpeakerSide.LEFT) ? _leftPortraitTx : _rightPortraitTx);
		Vector3 origPos = ((speakerInfo.speakerSide == SpeakerSide.LEFT) ? _leftPortraitTxOrigPos : _rightPortraitTxOrigPos);
		// The portrait comes from the resolved path first, then from the speaker's misc image;
		// with neither, it is hidden. The fade starts in every case.
		if (portraitPath.Length > 0)
		{
			portraitTx.enabled = true;
			// The offset moves only x, from the position captured in Awake.
			portraitTx.cachedTransform.localPosition = new Vector3(origPos.x + portraitOffsetX, origPos.y, origPos.z);
			TextureInfo texInfo = new TextureInfo();
			SpriteLoader.LoadSprite(portraitTx, portraitPath, texInfo);
		}
		else if (speakerInfo.miscSpeakerImage != null)
		{
			portraitTx.enabled = true;
			portraitTx.cachedTransform.localPosition = new Vector3(origPos.x + portraitOffsetX, origPos.y, origPos.z);
			TextureInfo texInfo2 = new TextureInfo();
			SpriteLoader.LoadSprite(portraitTx, speakerInfo.miscSpeakerImage, Color.white, texInfo2);
		}
		else
		{
			portraitTx.enabled = false;
		}
		StartCoroutine(StartFadeIn_Texture(portraitTx, 0.5f));
		UILabel dialogueLb = null;
		UILabel dialogueShadowLb = null;
		string dilaougeString = string.Empty;
		if (speakerInfo.speakerSide == SpeakerSide.LEFT)
		{
			_leftSpeakerNameLb.SetActive(true);
			_leftSpeakerNameBg.SetActive(true);
			_leftSpeakerNameLb.GetComponent<UILabel>().text = speakerName;
			_leftContinueSp.enabled = true;
			StartCoroutine(StartFlashEffect_Sprite(_leftContinueSp));
			_leftDialogueLb.SetActive(true);
			dialogueLb = _leftDialogueLb.GetComponent<UILabel>();
			dialogueLb.text = string.Empty;
			dilaougeString = GetDialogueString(command);
			dialogueLb.text = dilaougeString;
			_leftDialogueLbShadow.SetActive(true);
			dialogueShadowLb = _leftDialogueLbShadow.GetComponent<UILabel>();
			dialogueShadowLb.text = dilaougeString;
			// The main label sets `_typewriterEffect` and the shadow label sets
			// `_typewriterEffectShadow`. Both type the same string at the same speed, so they stay
			// in step.
			SetTypewriteEffect(dialogueLb, dilaougeString);
			SetTypewriteEffect(dialogueShadowLb, dilaougeString, isShadowLb: true);
		}
		else if (speakerInfo.speakerSide == SpeakerSide.RIGHT)
		{
			_rightSpeakerNameLb.SetActive(true);
			_rightSpeakerNameBg.SetActive(true);
			_rightSpeakerNameLb.GetComponent<UILabel>().text = speakerName;
			_rightContinueSp.enabled = true;
			StartCoroutine(StartFlashEffect_Sprite(_rightContinueSp));
			_rightDialogueLb.SetActive(true);
			dialogueLb = _rightDialogueLb.GetComponent<UILabel>();
			dialogueLb.text = string.Empty;
			dilaougeString = GetDialogueString(command);
			dialogueLb.text = dilaougeString;
			_rightDialogueLbShadow.SetActive(true);
			dialogueShadowLb = _rightDialogueLbShadow.GetComponent<UILabel>();
			dialogueShadowLb.text = dilaougeString;
			SetTypewriteEffect(dialogueLb, dilaougeString);
			SetTypewriteEffect(dialogueShadowLb, dilaougeString, isShadowLb: true);
		}
	}

	/// <summary>
	/// Any existing effect is destroyed and a new one is added, so typing restarts from the first
	/// character. At 40 characters per second, a 120-character line takes 3 seconds.
	/// </summary>
	private void SetTypewriteEffect(UILabel dialogLb, string dlgStr, bool isShadowLb = false)
	{
		if (!(dialogLb != null))
		{
			return;
		}
		if (!isShadowLb)
		{
			_typewriterEffect = ((Component)dialogLb).GetComponent<TypewriterEffect>();
			if (_typewriterEffect != null)
			{
				Object.Destroy(_typewriterEffect);
			}
			_typewriterEffect = ((Component)dialogLb).gameObject.AddComponent<TypewriterEffect>();
			_typewriterEffect.charsPerSecond = 40;
			_typewriterEffLb = dialogLb;
		}
		else
		{
			_typewriterEffectShadow = ((Component)dialogLb).GetComponent<TypewriterEffect>();
			if (_typewriterEffectShadow != null)
			{
				Object.Destroy(_typewriterEffectShadow);
			}
			_typewriterEffectShadow = ((Component)dialogLb).gameObject.AddComponent<TypewriterEffect>();
			_typewriterEffectShadow.charsPerSecond = 40;
			_typewriterEffLbShadow = dialogLb;
		}
		_typeWritterEffStr = dlgStr;
	}

	/// <summary>
	/// True when the command after the cursor is a skip point.
	/// </summary>
	private bool CheckIfPrevSkipPoint()
	{
		bool result = false;
		RbCommand nextCommand = GetNextCommand();
		if (nextCommand != null && nextCommand.isSkipPoint)
		{
			result = true;
		}
		return result;
	}

	private string GetDialogueString(RbCommand cmd)
	{
		// Always takes the Korean text; format arguments are filled in by the formatter.
		if (cmd.dialogueInfo.isFormatString)
		{
			return _dialogueFormatter.GetFormattedString(cmd.GetDialogueStr(CommonDefine.LangType.Kor), cmd.dialogueInfo.formatArgs);
		}
		return cmd.GetDialogueStr(CommonDefine.LangType.Kor);
	}

	private void UpdateShowImageUI(RbSceneEvent sceneEvent, RbCommand command)
	{
		if (command.on)
		{
			// A sprite with an atlas wins over a texture. The texture path scales the transform to
			// the loaded texture size. Either way the command advances at once while the fade
			// runs.
			if (command.imageInfo.sprite != null && (bool)command.imageInfo.atlas)
			{
				_screenSprite.enabled = true;
				_screenSprite.atlas = command.imageInfo.atlas;
				_screenSprite.spriteName = command.imageInfo.sprite;
				StartCoroutine(StartFadeIn_Sprite(_screenSprite));
			}
			else if (command.imageInfo.texture != null)
			{
				TextureInfo texInfo = new TextureInfo();
				_screenTexture.enabled = true;
				SpriteLoader.LoadSprite(_screenTexture, command.imageInfo.texture, Color.white, texInfo);
				((Component)_screenTexture).transform.localScale = new Vector3(texInfo.width, texInfo.height, 1f);
				StartCoroutine(StartFadeIn_Texture(_screenTexture));
			}
		}
		else
		{
			_screenSprite.enabled = false;
			_screenTexture.enabled = false;
		}
		ProgressCommand();
	}

	/// <summary>
	/// Linear fade over one second. Mathf.Lerp clamps its factor, so alpha ends at exactly 1 even
	/// when elapsed overshoots.
	/// </summary>
	private IEnumerator StartFadeIn_Sprite(UISprite sp)
	{
		float elapsed = 0f;
		float interval = 1f;
		while (elapsed < interval)
		{
			elapsed += Time.deltaTime;
			Color tempColor = sp.color;
			float alpha = Mathf.Lerp(0f, 1f, elapsed / interval);
			sp.color = new Color(tempColor.r, tempColor.g, tempColor.b, alpha);
			yield return null;
		}
	}

	private IEnumerator StartFadeIn_Texture(UITexture tex, float interval = 1f)
	{
		float elapsed = 0f;
		while (elapsed < interval)
		{
			elapsed += Time.deltaTime;
			Color tempColor = tex.color;
			float alpha = Mathf.Lerp(0f, 1f, elapsed / interval);
			tex.color = new Color(tempColor.r, tempColor.g, tempColor.b, alpha);
			yield return null;
		}
	}

	/// <summary>
	/// Blinks the continue arrow by flipping alpha every 0.3 seconds. It stops when the cursor
	/// moves to another command, the sprite is hidden or disabled, or this object goes inactive.
	/// </summary>
	private IEnumerator StartFlashEffect_Sprite(UISprite sp, float interval = 0.3f)
	{
		float elapsed = 0f;
		long commandId = _curCommandId;
		Color spColor = sp.color;
		spColor.a = 1f;
		while (base.gameObject.activeInHierarchy && commandId == _curCommandId && ((Component)sp).gameObject.activeInHierarchy && sp.enabled)
		{
			elapsed += Time.deltaTime;
			if (elapsed >= interval)
			{
				elapsed = 0f;
				if (sp.color.a == 1f)
				{
					sp.color = new Color(spColor.r, spColor.g, spColor.b, 0f);
				}
				else if (sp.color.a == 0f)
				{
					sp.color = new Color(spColor.r, spColor.g, spColor.b, 1f);
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// Alternates between two channels and stops the other one each time: -1 or 1 goes to 0, and 0
	/// goes to 1. `_sfxUiList` needs at least two entries. It also hides the app background and the
	/// shade.
	/// </summary>
	private void StartSfx(string sfxName, CallbackType cb)
	{
		GetRootUiCtrl()._appBgTx.enabled = false;
		_shadeSp.enabled = false;
		SfxUiCtrl sfxUiCtrl = null;
		if (_currentSfxChannel == -1)
		{
			_currentSfxChannel = 0;
			sfxUiCtrl = _sfxUiList[0];
			_sfxUiList[1].StopSfx();
		}
		else if (_currentSfxChannel == 0)
		{
			_currentSfxChannel = 1;
			sfxUiCtrl = _sfxUiList[1];
			_sfxUiList[0].StopSfx();
		}
		else if (_currentSfxChannel == 1)
		{
			_currentSfxChannel = 0;
			sfxUiCtrl = _sfxUiList[0];
			_sfxUiList[1].StopSfx();
		}
		sfxUiCtrl.UpdateAndActivate(sfxName, cb);
	}

	/// <summary>
	/// Restores the shade and app background and returns to the no-channel state.
	/// </summary>
	private void StopSfx()
	{
		_shadeSp.enabled = true;
		if (_currentSfxChannel != -1)
		{
			_sfxUiList[_currentSfxChannel].StopSfx();
			_currentSfxChannel = -1;
		}
		GetRootUiCtrl()._appBgTx.enabled = true;
	}

	private void UpdateSfx(RbSceneEvent sceneEvent, RbCommand command)
	{
		// A missing sfxInfo or an empty name returns without calling ProgressCommand, so the event
		// waits.
		if (command.sfxInfo == null)
		{
			return;
		}
		if (command.on)
		{
			if (command.sfxInfo.sfxName == null || command.sfxInfo.sfxName.Length == 0)
			{
				return;
			}
			// keepAlive advances at once and leaves the sfx playing; otherwise the event advances
			// from the sfx's finish callback.
			if (command.sfxInfo.keepAlive)
			{
				StartSfx(command.sfxInfo.sfxName, null);
				ProgressCommand();
			}
			else
			{
				StartSfx(command.sfxInfo.sfxName, delegate
				{
					ProgressCommand();
				});
			}
		}
		else
		{
			StopSfx();
			ProgressCommand();
		}
	}

	private void SetActiveSfxUiList(bool active)
	{
	}

	/// <summary>
	/// Does not advance the event; it waits until CompleteWaitCmdEndCondition_UiIndicate runs. A
	/// button indicator turns off the full-screen collider so the press reaches the target.
	/// </summary>
	private void UpdateUiIndicate(RbSceneEvent sceneEvent, RbCommand command)
	{
		if (command.indicateInfo.isButton)
		{
			_screenBtCol.enabled = false;
		}
		_shadeSp.enabled = false;
		SceneEventIndicatedTarget indicateTarget = RbSceneEventMgr._setting.GetIndicateTarget(command.indicateInfo.targetId, command.indicateInfo.hasItemId);
		if (indicateTarget != null)
		{
			// A button target without a depth root ends the event without marking it cleared.
			if (command.indicateInfo.isButton && indicateTarget._depthRoot == null)
			{
				StopSceneEvent(cleared: false);
				return;
			}
			RbCommand nextCommand = GetNextCommand();
			// Records that the event's final command is a button indicator.
			if (nextCommand == null && command.indicateInfo.isButton)
			{
				_lastButtonIndicatorTriggered = true;
			}
			indicateTarget.StartIndicate(command.indicateInfo.isButton);
			_curActiveIndicator = indicateTarget;
		}
		if (!_isWaitCmdEndCondition_UiIndicate)
		{
			_isWaitCmdEndCondition_UiIndicate = true;
		}
	}

	private IEnumerator WaitCmdEndCondition_UiIndicate(RbCommand command)
	{
		_isWaitCmdEndCondition_UiIndicate = true;
		while (_isWaitCmdEndCondition_UiIndicate)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Looks the target up again from the current command, so the cursor must still be on the
	/// indicate command. Skip passes progress false to clear the indicator without advancing.
	/// </summary>
	public void CompleteWaitCmdEndCondition_UiIndicate(bool progress = true)
	{
		_isWaitCmdEndCondition_UiIndicate = false;
		_shadeSp.enabled = true;
		RbCommand currentCommand = GetCurrentCommand();
		SceneEventIndicatedTarget indicateTarget = RbSceneEventMgr._setting.GetIndicateTarget(currentCommand.indicateInfo.targetId, currentCommand.indicateInfo.hasItemId);
		if (indicateTarget != null)
		{
			indicateTarget.StopIndicate();
		}
		_curActiveIndicator = null;
		if (currentCommand.indicateInfo.isButton)
		{
			_screenBtCol.enabled = true;
		}
		if (progress)
		{
			ProgressCommand();
		}
	}

	/// <summary>
	/// Each known target sends a move event whose callback advances. Any other uiToMove sends
	/// nothing, and the event waits.
	/// </summary>
	private void UpdateMoveUi(RbSceneEvent sceneEvent, RbCommand command)
	{
		CallbackType obCallback = delegate
		{
			ProgressCommand();
		};
		if (command.moveUiInfo.uiToMove == SceneEvent_MoveUiId.Stage_1_mission_select)
		{
			CvEventMgr.MoveUiEventArgs args = new CvEventMgr.MoveUiEventArgs(UiId.MissionSelectSceneUi, new MissionSelectSceneUiData(UiId.MissionSelectUi, 1101000), obCallback);
			CvEventMgr.SendMoveUiEvent(this, args);
		}
		if (command.moveUiInfo.uiToMove == SceneEvent_MoveUiId.Area_1_stage_select)
		{
			CvEventMgr.MoveUiEventArgs args2 = new CvEventMgr.MoveUiEventArgs(UiId.MissionSelectSceneUi, new MissionSelectSceneUiData(UiId.StageSelectUi, 1101000), obCallback);
			CvEventMgr.SendMoveUiEvent(this, args2);
		}
		if (command.moveUiInfo.uiToMove == SceneEvent_MoveUiId.Home)
		{
			CvEventMgr.MoveUiEventArgs args3 = new CvEventMgr.MoveUiEventArgs(UiId.HomeUi, null, obCallback);
			CvEventMgr.SendMoveUiEvent(this, args3);
		}
	}

	private void UpdateComment(RbSceneEvent sceneEvent, RbCommand command)
	{
		ProgressCommand();
	}

	private void UpdateMiscCmd(RbSceneEvent sceneEvent, RbCommand command)
	{
		string miscCmdId = SceneEventMiscCmdExcecutor.GetMiscCmdId(command.stringValue);
		// Server rewards are skipped here and the event advances at once.
		if (miscCmdId == "server_reward")
		{
			ProgressCommand();
			return;
		}
		// Reset before the executor starts. If skip is pressed while it runs, the completion
		// callback ends the event as skipped instead of advancing.
		_skipButtonClicked = false;
		StartCoroutine(_miscCmdExec.Excecute(sceneEvent, command.stringValue, delegate
		{
			if (_skipButtonClicked)
			{
				StopSceneEvent(cleared: true, isSkipped: true);
			}
			else
			{
				ProgressCommand();
			}
		}));
	}

	/// <summary>
	/// For example, cmdToJump 5 sets the cursor to 4, and ProgressCommand runs command 5.
	/// </summary>
	public void JumpCommand(int cmdToJump)
	{
		_curCommandId = cmdToJump - 1;
		ProgressCommand();
	}

	private void UpdateBlackScreen(RbSceneEvent sceneEvent, RbCommand command)
	{
		if (command.on)
		{
			// `_blackScreenSp` is optional; when it is null, the command only advances.
			if (_blackScreenSp != null)
			{
				_blackScreenSp.enabled = true;
			}
		}
		else if (_blackScreenSp != null)
		{
			_blackScreenSp.enabled = false;
		}
		ProgressCommand();
	}
}
