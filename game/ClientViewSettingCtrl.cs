using UnityEngine;
// 조작감, 기획 개선 등의 이유로 실제로 셋팅이 필요한 경우가 아니라면 직접 수치 변경하지 말고 게임서버 Xml 을 변경한 후 적용할것.
// 리소스 변경등으로 실제 수치 변경이 반드시 필요한 경우라해도 이 파일을 수정하기 보다는 주석처리해가며 변경하여 롤백시 빠르게 처리 가능하도록 할 것.
public class ClientViewSettingCtrl : MonoBehaviour
{
    /// <summary>
    /// Holds the designer-tuned view values as Inspector fields; Awake publishes this instance
    /// through ClientViewConst._setting so other code can read them.
    /// </summary>
    public RootUiCtrl _rootUiCtrl = null;

    // 로고 동영상 재생 시간. 준비가 되면 수치보다 일찍 넘어갈 수 있다.
    public float		_LogoPlayTime;
    // 게임 컨텐츠 관련 정보들 표시 시간, 퍼블리셔 로고, 장르분류, 나이제한, 운영툴 공지 등등
    public float		_GameContentInfoDisplayTime;

    // 다이얼로그 화자 옆모습 표시시 y값
    public float		_dialogueDisableSpeakerValue;
    // 다이얼로그 화자 옆모습 표시시 스케일
    public float		_dialogueDisableSpeakerScale;

	// 전투승리시 기본으로 보상 주어질 수 있는 것들
    // 전투승리시 보상되어질 카드의 타입, 몬스터와 별도로 전설 카드 또는 초중급 영웅 하나 지급
    public CardType		_rewardTypeByWinBoss;
    // 몬스터가 보상 기준인 경우엔 몬스터에 정의되어 있지만 적당히 들어난 값 아무 숫자나 넣어주면됨
    public int		_rewardIdByWinBoss;	
	
	
    //릴 동작 속도
    public float   _reelSpeed;
    // 릴 회전시 보여질 블러 개수
    public int      _reelBlurAmount;
    //Maximum 확률로 갈 때 릴 회전 속도
    public float[]   _reelSpeedBymaximumModeLvList;
    //Maximum 확률로 갈 때 릴 회전시 보여질 블러 개수
    public int[]    _reelBlurAmountByMaximumModeLvList;
    //멈춤 버튼 하이라이트 적용 시간
    public float	_stopReelBtHighlightTime;
    //멈춤 버튼 클릭 가능해지기까지의 시간 -다수 버튼이 눌리는 것을 막기 위함
    public float    _stopReelBtClickableDelayTime;
    //릴 멈춘후 릴 라이트 초기화 되기까지의 시간(혼트의 룬추가 시에는 0.39초로 변경해야한다
    public float    _reelLightIntervalTime;
    //스핀버튼 하이라이트
    public bool		_enableSpinBtHighlight;
    //스핀버튼 기능 가능해지기 까지의 시간 - 연타를 방지하기 위해
    public float    _spinBtIntervalTime;
    //부활모드 릴 회전 속도
    public float   _reelSpeedInResurrectionMode;
    //부활모드 릴 회전 블러 개수
    public int		_reelBlurAmountInResurrectionMode;
    // 마지막 칸에 들어오면 감속 효과가 나오는 시간
    public float   _reelCorrectionSpeed = 2f;
    // 마지막 칸에 들어오면 감속 되는 시간
    public float   _reelCorrectionDuration = 3f;
	
	
    
	//미션이 바뀔때 배경이 바뀌는 시간. ClearNoti가 배경이 바뀌는 시간에 합쳐진다.
	public float	_missionBgChangeTime;

	
	//UI Label 기본 Speed 0.05
	public float _coinWindingTimeOut;
	public float _moneyWindingTimeOut;
	public float _expWindingTimeOut;
	//연결 되었을때 UI등장 속도
	public float	_connectingIconSpeed;
	
	//미보유 용병의 초상화에 입혀지는 색상
	public float[] _notFoundHeroPortraidColorRgb;


	//나올 시간이 Count 되는 작은 메시지 타입의 UI
	public float _displayTimeForMsgPopUpUi;

	// 던전 선택 콘텐츠의 스와이프 처리에 관한 수치 설정 값
	public float _missionSelectSwipeSpeed;		// 스와이프 스피드
	/// <summary>
	/// Distance still covered after the swipe ends, however long the drag took.
	/// </summary>
	public float _missionSelectSwipeDist;		// 스와이프 된이후 시간과 무관하게 잔여 처리할 거리
	/// <summary>
	/// Drags whose screen positions differ by less than this are not treated as swipes.
	/// </summary>
	public float _missionSelectSwipeIgnoreDist;		// 드래그된 스크린 위치들의 거리차가 이 값보다 작을경우 스와이프로 처리하지 않는 처리에 활용 
	public bool _isSceneEventActivity;

    //임시 - 2017년하계 가변 피버  릴 회전 속도 (선 행사기간에만 действует하고 일반 모드로 돌아갔을때엔 사라진다)
    public float   _reelSpeedByNewNormalMode;
    //임시 - 2017년하계 가변 코인 특별모드/피버 비율  릴 회전 시 블러 개수 (선 행사기간에만 действует하고 일반 모드로 돌아갔을때엔 사라진다)
    public int	   _reelBlurAmountByNewNormalMode;

	//스킬 장착 연출시 색상
	public Color _tintColor_Equip;
    public Color _tintColor_Select;
    public ConquestMachNewUiSetting	_cmNewUiSetting;

    
    public SlotMachUiCommonSetting	_smUiCommonSetting;
    
	//전광판 갱신 시간
    public float _tickerLabelInterval;
	//전광판 작동 속도
    public float _tickerSpeed;
    public bool _enableSwipeGuideUi;
    //1.9.7 업데이트 - 용병 16기
    public int _DamageUiPreloadCount;


    //1.9.1 x 130325 OnlyPvp 시분할
    public float _ClickDeltaY;
    public float _DisplayConnectingUiTime;
    
    public float _StopReelTimeAutoControl;
    public float _AutoControlTimeScale;



    /// <summary>
    /// Defaults to CardRewardUiType unless the Inspector sets another value.
    /// </summary>
    public AcquiredCardDisplayUiType _acquiredCardDispUiType = AcquiredCardDisplayUiType.CardRewardUiType;
    /*예전에는 모델은 webBrowseUrl을 이용했지만 점검이 있어 바로 열지 않는 이유와 db Unity에 명시적으로 넣어두지 않기 위해 web표시에 대해 db값을 읽는 것으로 변경.
    예전에 사용했던 webBrowseUrl은 입력 값을 안했다.
    --
    영지 안에 등장하는 임시 은행 Ui에 활용되는 안내문구. 현재는 이미션 전용
    <br/>		한글일때와 다르게 번역 님에 넣었을때는 당연히 줄바꿈에은 번역본내 맞춰도 될 것 같아 번역내에 직접 텍스트 마크업 추가 하기로 함
    */
    public string 	_empireBankDetail = string.Empty;
    //헬프페이지로 이동할 URL, 게임 Db의 StringTableUnity에서는 뽑을 수 없다. 
    public int 	_helpWebUrlDbId = 4;
	/// <summary>
	/// Read-only and not serialized, so it never shows in the Inspector.
	/// </summary>
	public string _billingServerUrl
	{
		// Built fresh on every read from ClientConstDataMgr's server URL and API version, joined
		// by a slash, so changes to either show up at once; ClientConstDataMgr.Instance must exist
		// before this is read.
		get { return ClientConstDataMgr.Instance._gameServerUrl+"/"+ClientConstDataMgr.Instance._apiVersion; }
	}
	
    //공지사항으로 이동할 URL, 게임 Db의 StringTableUnity에서는 뽑을 수 없다
	//--
    // 유닛별 Help Url 위치 하드코딩 하던 것을.. 데이터화.
    public int 	_noticeWebUrlDbId = 2;
    //mission Select 에서 사용 Help Url;;
    public int 	_helpWebUrlDbId_by_page = 5;
    /// <summary>
    /// Other scripts can read ClientViewConst._setting only after this Awake has run; reading it
    /// earlier sees whatever it held before.
    /// </summary>
    void Awake()
	{
		//데이터ㅚㅏㅏ는 별개로 컴포넌트자체를 직접 얻어 활용할 일이 있음
		ClientViewConst._setting = this;
	}
	
}
