/*
 * Plays a scene event's command list as a dialogue sequence for testing. InitForTest flags the
 * scene event manager as in test mode, registers _sceneEvent, sets the view language and starts
 * playback. _curCommandId is the shared cursor: ProgressCommand advances it and UpdateUi shows the
 * command there, while skip-point and non-dialogue commands call ProgressCommand again at once, so
 * control recurses until a dialogue command is shown or the list ends and StopSceneEvent
 * deactivates the UI. Each dialogue command uses the left or right widgets for its speaker's side,
 * fetches portrait and name from the database managers, and types the text onto a label and its
 * shadow with TypewriterEffect. Button presses arrive through DefaultButtonHandler, where skip
 * jumps to the next skip point and continue either finishes typing at once or advances.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

public class SceneEventDialogueTestUiCtrl : UiCtrl 
{
	public GameObject _dialougeUi;
	public UISprite _blackScreenSp;
	
	// Left
	public UITexture _leftPortraitTx;
	public GameObject _leftSpeakerNameLb;
	public GameObject _leftSpeakerNameBg;
	public GameObject _leftDialogueLb;
    public GameObject _leftDialogueLbShadow;
    public UISprite _leftContinueSp;
	//Right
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

	public UISprite _dialogueBoxSp;

	public Collider _screenBtCol;
	public Collider _prohibitCol;
	
	public SfxUiCtrl[] _sfxUiList;
	
	/// <summary>
	/// These are the typewriter components on the main and shadow labels, plus those labels and the
	/// full string being typed. Each dialogue command replaces them, and the continue button uses
	/// them to finish typing instantly.
	/// </summary>
	TypewriterEffect _typewriterEffect;
	TypewriterEffect _typewriterEffectShadow;
	string _typeWritterEffStr = string.Empty;
	UILabel _typewriterEffLb;
	UILabel _typewriterEffLbShadow;
	
	/// <summary>
	/// Instance finds the first active SceneEventDialogueTestUiCtrl with FindObjectOfType on first
	/// access and caches it. It stays null if none exists, and the search repeats on each access
	/// until one is found.
	/// </summary>
	private static SceneEventDialogueTestUiCtrl instance;
	public static SceneEventDialogueTestUiCtrl Instance 
	{
        get 
		{
            if( instance == null )
	        {
                instance = FindObjectOfType( typeof( SceneEventDialogueTestUiCtrl )) as SceneEventDialogueTestUiCtrl;
            }
            return instance;
    	}
	}
	
	// ====================================================

	int _curCommandId;
	/// <summary>
	/// UpdateData sets _lastCommandId to the last valid index of commandList and starts
	/// _curCommandId at -1, so the first ProgressCommand moves the cursor to 0.
	/// </summary>
	int _lastCommandId;
	
	[HideInInspector]
    public RbSceneEvent _sceneEvent = null;
	
	/// <summary>
	/// Leader id 1, 2 or 3 as set by SetLeaderType; it keys both the leader and the costume
	/// database lookups.
	/// </summary>
	[HideInInspector]
	public int _leaderId = 1;
	/// <summary>
	/// Substituted for the player_name format argument and shown as the Leader speaker's name.
	/// </summary>
	[HideInInspector]
	public string _playerName = "test";
	/// <summary>
	/// InitForTest copies this into the setup data's country.
	/// </summary>
	[HideInInspector]
	public CommonDefine.LangType _language = CommonDefine.LangType.Kor;
	
	public void Awake()
	{
	}

	/// <summary>
	/// Maps Super, Mechanic and Occult to leader ids 1, 2 and 3; any other type leaves _leaderId
	/// unchanged.
	/// </summary>
	public void SetLeaderType( KaizinType leaderKaizinType )
	{
		if( leaderKaizinType == KaizinType.Super )
		{
			_leaderId = 1;
		}else if( leaderKaizinType == KaizinType.Mechanic )
		{
			_leaderId = 2;
		}else if( leaderKaizinType == KaizinType.Occult )
		{
			_leaderId = 3;
		}
	}

	/// <summary>
	/// The test flag, scene event and setup data are all put in place before UpdateAndActivate
	/// reads data and shows the first command. The scene event is registered under LangType.Jpn
	/// regardless of _language.
	/// </summary>
	protected override void InitForTest()
	{
		base.InitForTest();
		
		// pre-setup
		RbSceneEventMgr._isSceneEventTest = true;
		RbSceneEventMgr.SetCurrentSceneEvent( CommonDefine.LangType.Jpn, _sceneEvent );
		
		ClientViewConst._setupData = new ClientViewSetupData();
		ClientViewConst._setupData._country = _language;
		
		UpdateAndActivate();


	}
	
	/// <summary>
	/// Resets the overlay to its starting state and clears the manager's translation and Korean
	/// dialogue lists. Only then does UpdateData reset the cursor so that ProgressCommand shows
	/// command 0.
	/// </summary>
	void UpdateAndActivate()
	{
		Activate();
		
		_shadeSp.enabled = true;
		_screenBtCol.enabled = true;
		_prohibitCol.enabled = false;
		
		if( _blackScreenSp != null )
		{
			_blackScreenSp.enabled = false;	
		}

		RbSceneEventMgr.ClearTranslationDialogue();
		RbSceneEventMgr.ClearDialogueKorList();
		
		UpdateData();
		ProgressCommand();
	}
	
	void UpdateData()
	{
		// The leader's kaizin type overrides whatever the scene event carried, so Aide names
		// follow _leaderId just as Aide portraits do.
		LeaderDbData leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData( _leaderId );
		_sceneEvent.leaderKaizinType = leaderDbData.kaizinType;
		
		_curCommandId = -1;
		
		// With an empty commandList this is -1, so the first ProgressCommand finds 0 > -1 and
		// stops the event at once.
		_lastCommandId = _sceneEvent.commandList.Count - 1;
	}
	
	void ProgressCommand()
	{
		// Example with 3 commands: _lastCommandId is 2, and the cursor goes 0, 1, 2 on successive
		// calls. The fourth call reaches 3 and stops the event.
		_curCommandId++;
		
		if( _curCommandId <= _lastCommandId )
		{
			UpdateUi();
		}else
		{
			StopSceneEvent();
		}
	}
	
	/// <summary>
	/// All dialogue widgets are hidden first, so each command starts from a clean screen. A skip
	/// point is passed over unless forceExecuteSkipPoint is set, which is how the skip button lands
	/// on the skip-point command and runs it.
	/// </summary>
	void UpdateUi( bool forceExecuteSkipPoint = false )
	{
		// Callers keep the cursor in range: ProgressCommand checks it against _lastCommandId, and
		// the skip button only sets it to an index GetSkipPoint found.
		RbCommand prevCmd = _sceneEvent.commandList[ (int)( _curCommandId) ];
		
		_prohibitCol.enabled = false;
		HideDialogueUi( prevCmd );
		
		if( !forceExecuteSkipPoint && prevCmd.isSkipPoint )
		{
			ProgressCommand();
		}else
		{
			UpdateCommand( prevCmd );
		}
	}
	
	/// <summary>
	/// Resetting the cursor to -1 also ends any running flash coroutine, since each one stops once
	/// the cursor differs from the id it captured.
	/// </summary>
	public void StopSceneEvent( bool cleared = true, bool isSkipped = false )
	{
		_screenSprite.enabled = false;
		_screenTexture.enabled = false;
			
		_curCommandId = -1;
		Deactivate();
	}
	
	
	// ************************************************************
	// UI Updater
	
	void UpdateCommand( RbCommand command )
	{
		// Only DIALOGUE commands produce visible output in this controller; any other type is
		// passed over by advancing again.
		if( command.type == RbCmdType.DIALOGUE )
		{
			UpdateDialogueUi( command );
		}else
		{
			ProgressCommand();
		}
	}
	
	
	void UpdateDialogueUi( RbCommand command )
	{
		_screenBtCol.enabled = true;
        _shadeSp.enabled = true;
		
		// speaker
		
		if( !CheckIfPrevSkipPoint() )
		{
			// The skip button is shown only when the next command is not a skip point; otherwise
			// it keeps whatever state it had.
			_skipBt.SetActive( true );
		}

        _dialogueBoxSp.enabled = true;

		// speakerId indexes speakerList directly, so it must be a valid position in that list.
		SpeakerInfo info = _sceneEvent.speakerList[ command.speakerId ];

        string path = string.Empty;
        string speakerName = string.Empty;

        // For pre-login events the Leader speaker gets an empty name instead of _playerName.
        bool skipLeaderName = _sceneEvent.isPreLoginEvent;

        // The expression is cast to int. GetPortraitPath uses it only for the Aide type, where 1
        // selects the first expression entry.
        path = GetPortraitPath(info.speakerType, info.speakerId, (int)command.dialogueInfo.expression);
        speakerName = GetSpeakerName(info.speakerType, info.speakerId, _sceneEvent.leaderKaizinType, skipLeaderName);

		UITexture usedTexture = (info.speakerSide == SpeakerSide.LEFT) ? _leftPortraitTx : _rightPortraitTx;

		// Portrait choice: a database path wins, then the speaker's misc image, and otherwise the
		// portrait is hidden. The fade-in below starts in every case.
		if (path.Length > 0)
		{
            usedTexture.enabled = true;

			TextureInfo texInfo = new TextureInfo();
			SpriteLoader.LoadSprite(usedTexture, path, texInfo);
		}
		else if(info.miscSpeakerImage != null)
		{
            usedTexture.enabled = true;

			TextureInfo texInfo = new TextureInfo();
			SpriteLoader.LoadSprite(usedTexture, info.miscSpeakerImage, Color.white, texInfo);
		}else{
            usedTexture.enabled = false;
    	}
		// Fades alpha from 0 to 1 over half a second; a fresh coroutine starts for each dialogue
		// command.
		StartCoroutine(StartFadeIn_Texture(usedTexture, 0.5f));


        UILabel usedDialogueLabel = null;
        UILabel usedDialogueLabelShadow = null;
        string dialogue = string.Empty;
		
		// dialogue
		if( info.speakerSide == SpeakerSide.LEFT )
		{
			// The left and right branches do the same steps on their own widgets. A side that is
			// neither leaves both sides hidden after HideDialogueUi.
			_leftSpeakerNameLb.SetActive(true);
			_leftSpeakerNameBg.SetActive(true);
			_leftSpeakerNameLb.GetComponent< UILabel >().text = speakerName;
			_leftContinueSp.enabled = true;
			// The flash coroutine captures the current command id and ends once the cursor moves
			// or the sprite is disabled or inactive.
			StartCoroutine(StartFlashEffect_Sprite(_leftContinueSp));
			
			_leftDialogueLb.SetActive(true);
			usedDialogueLabel = _leftDialogueLb.GetComponent< UILabel >();
			usedDialogueLabel.text = string.Empty;

            // Both labels hold the full text when the typewriter components are added. The same
            // string is stored so that continue can restore it.
            dialogue = GetDialogueString( command );
            usedDialogueLabel.text = dialogue;

            _leftDialogueLbShadow.SetActive(true);
			usedDialogueLabelShadow = _leftDialogueLbShadow.GetComponent< UILabel >();
			usedDialogueLabelShadow.text = dialogue;


            SetTypewriteEffect(usedDialogueLabel, dialogue);
            SetTypewriteEffect(usedDialogueLabelShadow, dialogue, true);
		}else if( info.speakerSide == SpeakerSide.RIGHT )
		{
			_rightSpeakerNameLb.SetActive(true);
			_rightSpeakerNameBg.SetActive(true);
			_rightSpeakerNameLb.GetComponent< UILabel >().text = speakerName;
			_rightContinueSp.enabled = true;
			StartCoroutine(StartFlashEffect_Sprite(_rightContinueSp));
			
			_rightDialogueLb.SetActive(true);
			usedDialogueLabel = _rightDialogueLb.GetComponent< UILabel >();
			usedDialogueLabel.text = string.Empty;

            dialogue = GetDialogueString( command );
            usedDialogueLabel.text = dialogue;
            _rightDialogueLbShadow.SetActive(true);
			usedDialogueLabelShadow = _rightDialogueLbShadow.GetComponent< UILabel >();
			usedDialogueLabelShadow.text = dialogue;

            SetTypewriteEffect(usedDialogueLabel, dialogue);
            SetTypewriteEffect(usedDialogueLabelShadow, dialogue, true);
        }

	}
	
	/// <summary>
	/// Hides both sides' portrait, name, dialogue, shadow and continue widgets before every
	/// command.
	/// </summary>
	void HideDialogueUi( RbCommand command )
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
		
		// The dialogue box stays on when the incoming command is a dialogue and is hidden
		// otherwise.
		if( command.type != RbCmdType.DIALOGUE )
		{
			_dialogueBoxSp.enabled = false;
		}
	}
	
	/// <summary>
	/// Returns true when the command right after the cursor exists and is a skip point; at the end
	/// of the list it returns false.
	/// </summary>
	bool CheckIfPrevSkipPoint()
	{
		bool isNext = false;
		
		RbCommand nextCmd = GetNextCommand();
		if( nextCmd != null && nextCmd.isSkipPoint )
		{
			isNext = true;
		}
		
		return isNext;
	}
	
	// ************************************************************
	// Effector
	
	IEnumerator StartFadeIn_Texture( UITexture tex, float interval = 1.0f )
	{
		// Each frame adds deltaTime and sets alpha to elapsed/interval while keeping the RGB. With
		// interval 0.5 at 60 fps, alpha rises by about 0.033 per frame. Mathf.Lerp clamps the
		// ratio, so a last frame that overshoots still ends at alpha 1.
		float elapsed = 0.0f;
		
		while( elapsed < interval )
		{
			elapsed += Time.deltaTime;

			Color tempColor = tex.color;
			float alpha = Mathf.Lerp( 0, 1, ( elapsed / interval ) );
			tex.color = new Color( tempColor.r, tempColor.g, tempColor.b, alpha );
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Toggles the sprite's alpha between 0 and 1 every interval seconds, 0.3 by default. It keeps
	/// going while this object and the sprite are active, the sprite is enabled and the cursor
	/// still equals the id captured at start.
	/// </summary>
	private IEnumerator StartFlashEffect_Sprite( UISprite sp, float interval = 0.3f )
	{
		float elapsed = 0.0f;
		// Capturing the id lets a flash started for one command stop by itself when the next
		// command is shown, so coroutines on the same sprite do not pile up.
		long commandId = _curCommandId;
		
		Color spColor = sp.color;
		// Only the RGB of spColor is reused. The loop tests sp.color.a, so an alpha other than
		// exactly 0 or 1 is never changed.
		spColor.a = 1.0f;
		
		while( gameObject.activeInHierarchy && 
			   commandId == _curCommandId && 
			   sp.gameObject.activeInHierarchy && 
			   sp.enabled )
		{
			elapsed += Time.deltaTime;
			
			if( elapsed >= interval )
			{
				elapsed = 0.0f;
				
				if( sp.color.a == 1.0f )
				{
					sp.color = new Color( spColor.r, spColor.g, spColor.b, 0.0f );
				}else if( sp.color.a == 0.0f )
				{
					sp.color = new Color( spColor.r, spColor.g, spColor.b, 1.0f );	
				}
			}
			
			yield return null;
		}
	}
	
	// ************************************************************
	// Dialogue Process
	
	string GetDialogueString( RbCommand cmd )
	{
		string resultString = string.Empty;
		
		// Text is always read in Korean here, whatever _language holds; format strings are filled
		// by GetFormattedString.
		if( cmd.dialogueInfo.isFormatString )
		{
			resultString = GetFormattedString( cmd.GetDialogueStr( CommonDefine.LangType.Kor ) , cmd.dialogueInfo.formatArgs );	
		}else
		{
			resultString = cmd.GetDialogueStr( CommonDefine.LangType.Kor );	
		}
		
		return resultString;
	}
	
	string GetFormattedString( string dilaougeString, string argsString )
	{
		// argsString is a JSON array of argument ids such as ["player_name"], and each id is
		// replaced by its value. With _playerName "test", a dialogue "Hi {0}" becomes "Hi test".
		// string.Format throws if the text references more placeholders than there are arguments.
		string[] formatArgs = JsonReader.Deserialize< string[] >( argsString );

		List< string > argsList = new List< string >();
		foreach (string arg in formatArgs) 
		{
			string formattedArg = GetFormattedArg( arg );
			argsList.Add( formattedArg );
		}
		
		return string.Format( dilaougeString, argsList.ToArray() );
	}
	
	string GetFormattedArg( string argId )
	{
		// Only player_name and gacha_kaizin_name are recognised. The second yields a literal
		// bracketed placeholder, and any other id yields an empty string.
		string res = string.Empty;
		
		if( argId == "player_name" )
		{
			res = _playerName;
		}
		
		if( argId == "gacha_kaizin_name" )
		{
			res = "[gacha_kaizin_name]";
		}
		
		return res;
	}


    void SetTypewriteEffect(UILabel dialogLb, string dlgStr, bool isShadowLb = false)
    {
        // Any existing TypewriterEffect on the label is destroyed and a new one is added at 40
        // characters per second, so each command restarts the effect. The main and shadow labels
        // keep separate component and label references but share _typeWritterEffStr. A null label
        // changes nothing.
        if (dialogLb != null)
        {
            if( !isShadowLb )
            {
                _typewriterEffect = dialogLb.GetComponent< TypewriterEffect >();
                
                if( _typewriterEffect != null )
                {
                    Destroy( _typewriterEffect );
                }
                
                _typewriterEffect = dialogLb.gameObject.AddComponent< TypewriterEffect >();	
                _typewriterEffect.charsPerSecond = 40;
                _typewriterEffLb = dialogLb;
            }else
            {
                _typewriterEffectShadow = dialogLb.GetComponent< TypewriterEffect >();
                
                if( _typewriterEffectShadow != null )
                {
                    Destroy( _typewriterEffectShadow );
                }
                
                _typewriterEffectShadow = dialogLb.gameObject.AddComponent< TypewriterEffect >();	
                _typewriterEffectShadow.charsPerSecond = 40;
                _typewriterEffLbShadow = dialogLb;
            }
            
            _typeWritterEffStr = dlgStr;
        }
    }
	
	// ************************************************************
	// Default button event handler.
	
	public override void DefaultButtonHandler( UiCtrl sender )
	{
		// Skip moves the cursor to the first skip point after it and shows that command even
		// though it is a skip point. With no later skip point, the event stops.
		if( sender.gameObject.Equals( _skipBt ) )
		{
            int skipPoint = GetSkipPoint();

			if( skipPoint >= 0 )
			{
				_curCommandId = skipPoint;
			}else
			{
				StopSceneEvent( true, true );
				return;
			}
			
			bool forceExecuteSkipPoint = true;
			UpdateUi( forceExecuteSkipPoint );

		}else if( sender.gameObject.Equals( _continueBt ) )
		{
			// While typing runs, continue destroys both typewriter components and writes the full
			// text to both labels. Once Unity has destroyed the component and _typewriterEffect
			// compares null, the next press advances to the next command.
			if(_typewriterEffect != null )
			{
				Destroy(_typewriterEffect);
                Destroy(_typewriterEffectShadow);

				_typewriterEffLb.text = _typeWritterEffStr;
                _typewriterEffLbShadow.text = _typeWritterEffStr;
            }else{
				ProgressCommand();
			}
		}

	}
	
	// ************************************************************
	// Utility.
	
	public RbCommand GetCurrentCommand()
	{
		// Returns null when the cursor is at or past the end of commandList.
		RbCommand command = null;
		
		if( _curCommandId < _sceneEvent.commandList.Count )
		{
			command = _sceneEvent.commandList[ _curCommandId ];
		}
		
		return command;
	}
	
	RbCommand GetNextCommand()
	{
		// The id is computed as a long and cast back to int for indexing; the method returns null
		// when the cursor is on the last command.
		long nextCmdId = _curCommandId + 1;
		RbCommand command = null;
		
		if( nextCmdId < _sceneEvent.commandList.Count )
		{
			command = _sceneEvent.commandList[ (int)nextCmdId ];
		}
		
		return command;
	}
	
	int GetSkipPoint()
	{
		// Scans from the start but only considers indices after the cursor, returning the first
		// skip point or -1. For example, with skip points at 2 and 5 and the cursor at 2, it
		// returns 5. A null _sceneEvent also gives -1.
		int skipPointIndex = -1;
		RbCommand command = null;
		
		if( _sceneEvent != null )
		{
			for( int i = 0; i < _sceneEvent.commandList.Count; ++i)
			{
				if( i > _curCommandId )
				{
					command = _sceneEvent.commandList[i];	
				
					if( command.isSkipPoint )
					{
						skipPointIndex = i;
						break;
					}
				}
			}
		}
		
		return skipPointIndex;
	}
	
	string GetPortraitPath( SpeakerType speakerType, int speakerId, int expressionId = 0 )
	{
		// An empty result means no database portrait, which sends UpdateDialogueUi to the misc
		// image or hides the portrait.
		string path = string.Empty;
		
		switch( speakerType )
		{
		case SpeakerType.Leader:
			
			// The Leader portrait comes from the costume entry keyed by 1 and _leaderId; speakerId
			// is not read for Leader or Aide.
			CostumeDbData costumeDbData = CostumeDbMgr.Instance.GetCostumeDbData( 1 , _leaderId );
			path = costumeDbData.illustPath;
			
			break;
		
		case SpeakerType.Aide:
			
			LeaderDbData leaderDbData =  LeaderDbMgr.Instance.GetLeaderDbData( _leaderId );
			
			AideDbData aideDbData = AideDbMgr.Instance.GetAideDataDb( leaderDbData.kaizinType );

            // expressionId starts at 1
            if (1 <= expressionId && expressionId <= aideDbData.expressionList.Count)
            {
                // For example, expression 2 takes expressionList[1]; 0 or anything past Count
                // falls back to the aide's default illustPath.
                path = aideDbData.expressionList[expressionId - 1].illustSpName;
            }
            else
            {
                path = aideDbData.illustPath;
            }

			break;
		
		case SpeakerType.Kaizin:
			
			KaizinCardDbData kaizinDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData( speakerId );
			path = kaizinDbData.illustPath;
			
			break;
		
		case SpeakerType.Enemy:
			
			EnemyDbData enemyDbData = EnemyDbMgr.Instance.GetEnemyDbData( speakerId );
			path = enemyDbData.illustPath;
			
			break;
		case SpeakerType.Misc:
			
			SpeakerDbData speakerDbData = SpeakerDbMgr.Instance.GetSpeakerDataDb( speakerId );
			
			// A Misc speaker without a database row gets an empty path; the other types need their
			// lookups to return data.
			if( speakerDbData != null )
			{
				path = speakerDbData.illustSpPath;
			}
			
			break;
		default :
			break;
		}
		
		return path;
	}
	
	string GetSpeakerName( SpeakerType speakerType, int speakerId, KaizinType leaderKaizinType, bool skipLeaderName = false )
	{
		// Names come from CapDbMgr by each entry's nameCapId, except Leader, which uses
		// _playerName unless skipLeaderName is set. An unmatched type, a missing Misc row or an
		// empty Misc cap id gives an empty name.
		string path = string.Empty;
		
		switch( speakerType )
		{
		case SpeakerType.Leader:
			if( !skipLeaderName )
			{
				path = _playerName;	
			}
			break;
		
		case SpeakerType.Aide:
			
			AideDbData aideDbData = AideDbMgr.Instance.GetAideDataDb( leaderKaizinType );
            path = CapDbMgr.GetCap(aideDbData.nameCapId);
			
			break;
		
		case SpeakerType.Kaizin:
			
			KaizinCardDbData kaizinDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData( speakerId );
            path = CapDbMgr.GetCap(kaizinDbData.nameCapId);
			
			break;
		case SpeakerType.Enemy:
			
			EnemyDbData enemyDbData = EnemyDbMgr.Instance.GetEnemyDbData( speakerId );
            path = CapDbMgr.GetCap(enemyDbData.nameCapId);

			break;
		case SpeakerType.Misc:
			
			SpeakerDbData speakerDbData = SpeakerDbMgr.Instance.GetSpeakerDataDb( speakerId );
			
			if( speakerDbData != null  && speakerDbData.nameCapId != string.Empty )
			{
                path = CapDbMgr.GetCap(speakerDbData.nameCapId);
			}
			
			break;
		default :
			break;
		}
		
		return path;
	}
	
	
}
