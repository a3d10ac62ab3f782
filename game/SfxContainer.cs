/*
Sfx::Container 컨테이너는 SFX파일을 로드한 것을 Prefab처럼 다루기 위한 Wrapper이다.
에디터 environment 안에서 잠깐 볼때는 DestroyOnLoad() 처럼 보이는데, 
게임 플레이시 Scene내의 Node 들은 강제적으로 Destory() 하기 때문에 DestroyOnLoad()를 쓰지 않았다.
이미지 리소스들을 가진 여러개의 Sfx.Container 를 구현한다면, 예를 들어 LoginSfx, LogoSfx 를 각각 Container 하나씩으로 로드해서 작업 같은 구현한다면 
로딩 시에 불필요한 이미지 스택을 너무 많이 쌓게되면서 메모리 스파이크가 커지므로 관리가 필요하다.
Sfx::Container 는 통합SFX 파일용인데, (일단 SkillSfx용으로 구현됨) 빈번하게 생성/삭제하는 부담을 줄이기 위해 씬 종료시까지 active상태를 유지한다.
*/
using UnityEngine;
using System.Collections.Generic;
using System;

[ExecuteInEditMode]
public class SfxContainer : MonoBehaviour
{
    //애니메이션 이벤트 함수
	void AnimEvent_EndMarker(/* 인자 넣지말것 */ )
	{
		SfxManager.instance.UnloadSfx(this);
	}
	
	//자식 Sfx 로딩용
	void AnimEvent_LoadSfx(SfxContainer cont)
	{
		// The child is flagged isChild so SendSfxEventFromChild never sends its events straight to
		// eventCallback.
		SfxContainer child = SfxManager.instance.LoadSfx( cont , null );
		if(child)
		{
			child.isChild = true;
			GameObject sfxrootObj = SfxManager.instance.GetSfxRootObject();
			if(sfxrootObj)
			{
				child.transform.parent = sfxrootObj.transform;
			}
			// A null loader leaves m_loaderRef null, so hit events from this child are not passed
			// up to this parent.
			AddChildContainer(child, null);
		}
	}
	
	void AnimEvent_CallGameObject(string loaderName)
	{
		// Loaders are looked up by name under the "[EVENTS]" child; an sfx loader wins over a
		// particle loader on the same object.
		Transform child = transform.Find("[EVENTS]/" + loaderName);
		if(!child)
			return;

		CALVORASfxLoader calvoraSfx = child.gameObject.GetComponent<CALVORASfxLoader>();
		if(calvoraSfx)
		{
			calvoraSfx.Execute();
			return;
		}

		CALVORAParticleLoader calvoraParticle = child.gameObject.GetComponent<CALVORAParticleLoader>();
		if(calvoraParticle)
		{
			calvoraParticle.Execute();
			return;
		}
	}
	
	void AnimEvent_PlaySound(AudioClip clip)
	{
		if (ClientViewConst._soundMgrCtrl != null)
		{
			// The returned source is kept in _sfxAudioList; without a sound manager, NGUITools
			// plays the clip instead.
			ClientViewConst._soundMgrCtrl._sfxAudioList.Add(ClientViewConst._soundMgrCtrl.OneShotPlay(clip));
		}
		else
		{
			NGUITools.PlaySound (clip);
		}
	}

	void AnimEvent_PlayVoice(AudioClip clip)
	{
		if (ClientViewConst._soundMgrCtrl != null)
		{
			ClientViewConst._soundMgrCtrl.PlayVoice(clip);
		}
		else
		{
			NGUITools.PlaySound(clip);	
		}
	}

	void AnimEvent_PlayParticleByGameObjectName(string objectName)
	{
		Transform trans = transform.FindChild(objectName);
		if(trans == null)
			return;
		
		ParticleSystem ps = trans.GetComponent<ParticleSystem>();
		if(ps == null)
			return;
			
		ps.Play();
	}
	
	void AnimEvent_PlayParticle(UnityEngine.Object particle)
	{
		if(particle == null)
			return;
		
		GameObject go = Instantiate (particle) as GameObject;
		// This only logs; a null go still reaches go.transform below.
		if(go == null || go.GetComponent<ParticleSystem>() == null)
		{
			Debug.Log ("no particle to play");
		}
		
		Transform t = go.transform;
		t.parent = gameObject.transform;
		// The particle sits at this container's local origin with z set to -204.
		t.localPosition = new Vector3(0.0f, 0.0f, -204.0f);
		
		go.AddComponent<SfxParticleNode>();
	}
	public void AnimEvent_SendSfxEvent_Hit(int slotIndex)
	{
		// When there is a parent, only the branch below maps and forwards the hit.
		if(!m_parentContainer)
			SendSfxEventFromChild(SfxEventType.Hit, slotIndex);
		if(m_parentContainer)
		{
			if(m_loaderRef == null)
				return;
			
			//자식 Container에서의 gameObjectSlotIndex 값을 부모 Container의 gameObjectSlotIndex 값으로 대응시킴
			int tgtIndex = m_loaderRef.FindCoupledCallerGameObjectSlot( slotIndex );
			// -1 means the child slot has no coupled caller slot, so nothing is passed up.
			if(tgtIndex==-1)
				return;
			
			m_parentContainer.SendSfxEventFromChild(SfxEventType.Hit, tgtIndex);
		}
	}
	public void AnimEvent_SendSfxEvent_StartNext()
	{
		// -1 tells SendSfxEventFromChild to report with an empty slot name.
		SendSfxEventFromChild(SfxEventType.StartNext, -1);
	}
	void AnimEvent_SendSfxEvent_ReplaceKaizin()
	{
		SendSfxEventFromChild(SfxEventType.ReplaceKaizin, -1);
	}
	public void SetTimeout(float timeout)
	{
		m_timeout = timeout;
	}
	
	//--------------------------

    [SerializeField]
    private SfxResourceSlot[] m_resourceSlots;
    
    [SerializeField]
    private SfxGameObjectSlot[] m_gameObjectSlots;
	
	//===========================================================
	/*
	App에서 생성한 SfxType이거나 Sfx안에 포함되어 생성된 경우는 false
	App에서 LoadSfx()로 생성한 것만 true
	*/
	[NonSerialized]
	public bool createdByUser;
	
	/*App에서 로드한 SFX가 자신의 하위 노드로서 SFX Loader에 의해 로드된 SFX일 경우 true*/
	[NonSerialized]
	public bool isChild;
	
	[NonSerialized]
	public string m_name;
	
	/*
	Scene에서 Started된 후의 상대 경과 시간을 측정함. 
	*/
	float			m_localTime = 0.0f;
	
	/*
	Sfx가 얼마동안만 플레이될 지 정함. 지정하지 않은 경우는 애니메이션 clip이 몇번 반복되는지 등에 따라 재생 시간이 정해짐.
	(몇시간짜리 등을 Sfx어셋으로 만들려고 하는 사람은 없다는 가정하에)
	*/
	float			m_timeout = 0.0f;
	
	[SerializeField]
	public bool		m_keepAlive = false;
	
	[SerializeField]
	public bool		m_bgmSuppress = false;
	
	/*
	Sfx가 bound된 target이 있는가를 검사하기 위해 저장해둠
	*/
	Animation		m_anim;
	
	GameObject		m_target;      
	SfxAttachType 	m_attachType;
	
	List<SfxContainer>	m_childContainers = null;         //Sfx루트 Container일 경우 여기에는 자신위 자식들
	SfxContainer		m_parentContainer = null;	      //Sfx Container일 경우 자신 Container의 루트를 가rㅏ르킴

	CALVORASfxLoader		m_loaderRef = null;

	float				m_animSpeed = 1.0f;

	//---------------- for debugging --------------------------
	bool				m_delayStartForDebugging = false;   //Sfx를 에디트 하는 경우 0.5f초 그대로 유지시킴
	//---------------------------------------------------
	
	private static SfxResourceSlot m_nullResourceSlot = new SfxResourceSlot();
	
	private static SfxGameObjectSlot m_nullGameObjectSlot = new SfxGameObjectSlot();
	
    // 인스펙터에서 세팅할 수 있도록 플래그로만 제공해야함
    [System.Flags]
    public enum Flags
    {
        BindToTarget    = 0x1,
        AffectByTargetScaler    = 0x2,
        RandomAnimation         = 0x4,
    }
    
    public Flags    m_flags;

    /* 내부 사용 변수 */
	
	bool			m_initialized = false;

	[NonSerialized]
	public SfxEventCallback	eventCallback;
	
	[NonSerialized]
	public SfxAnimEventCallback animEventCallback;
	//--------------------------
    public SfxResourceSlot[] resourceSlots
    {
    	get
    	{
    		return m_resourceSlots;
    	}
    	set
    	{
    		m_resourceSlots = value;
    	}
    }
    
    public SfxGameObjectSlot[] gameObjectSlots
    {
    	get
    	{
    		return m_gameObjectSlots;
    	}
    	set
    	{
    		m_gameObjectSlots = value;
    	}
    }
	public SfxResourceSlot GetResourceSlot( int index  )
	{
		// Only an index past the end gets the shared empty slot; a negative index still indexes
		// the array, and a null array throws on indexing.
		if( m_resourceSlots != null && m_resourceSlots.Length <= index )
		{
			return m_nullResourceSlot;
		}
		
		return m_resourceSlots[index];
	}
	
	public int GetGameObjectSlotCount()
	{
		if( m_gameObjectSlots==null )
			return 0;
		
		return m_gameObjectSlots.Length;
	}
	
	public SfxGameObjectSlot GetGameObjectSlot( int index  )
	{
		// Unlike GetGameObjectSlotCount, this does not guard against a null array.
		if( m_gameObjectSlots.Length <= index )
		{
			return m_nullGameObjectSlot;
		}
		
		return m_gameObjectSlots[index];
	}
	
	///---------------------------------------
	
	public void SetAsEditingObject()
	{
		
	}

	//2D상의 x, y 에 이펙트를 설정, z는 리소스가 가진 값을 그래도 유지
	public void SetPosition(float x, float y)
	{
		// Only x and y change; z keeps the resource's depth.
		transform.position = new Vector3(x, y, transform.position.z);
	}
	public void SetAnimSpeed( float speed, int unused=0 )
	{
		m_animSpeed = speed;
	}
	
	//Bind Setter. Sfx의 전체 scale등을 세팅해주기 해줌
	public void SetTarget( GameObject target, SfxAttachType attachType )
	{
		m_target = target;
		m_attachType = attachType;
		// The transform is copied when a target is set or the attach type is not None; a None type
		// with a null target skips it.
		if( m_target != null || m_attachType != SfxAttachType.None )
		{	
			InheritTransformFromParent();
		}
	}
	
	public void SetResourceSlot(int slotIdx, UnityEngine.Object res)
	{
		if( slotIdx >= 0 && slotIdx < m_resourceSlots.Length )
		{
			m_resourceSlots[slotIdx].obj = res;
		}
	}
	
	public void SetResourceSlot(string slotName, UnityEngine.Object res)
	{
		// Only the first slot whose name matches gets the value; an unknown name changes nothing.
		SfxResourceSlot slot = Array.Find(m_resourceSlots, h=>h.name.Equals(slotName));
		if( slot != null )
		{
			slot.obj = res;
		}
	}
	
	public void SetResourceSlot(int slotIdx, UIAtlas atlas, string spriteName)
	{
		if( slotIdx >= 0 && slotIdx < m_resourceSlots.Length )
		{
			SfxResourceSlot pSlot = m_resourceSlots[slotIdx];
			
			pSlot.obj = atlas;
			pSlot.spriteName =  spriteName;
		}
	}
	
	public void SetResourceSlot(string slotName, UIAtlas atlas, string spriteName)
	{
		SfxResourceSlot slot = Array.Find(m_resourceSlots, h=>h.name.Equals(slotName));
		if( slot != null )
		{
			slot.obj = atlas;
			slot.spriteName = spriteName;
		}
	}
	
	//SfxLoader가 로드한 게임오브젝트의 경우도 Container가 가지게 되며, FindCoupledCouterGameObjectSlot()를 통해 매핑되는 값으로 접근할 수 있도록 함.
	public void SetGameObjectSlot(int slotIdx, GameObject go, bool isClone)
	{
		// Slots are filled only while sfx is on, or when there is no setup data.
		if( ClientViewConst._setupData == null || ClientViewConst._setupData._sfxOn)
		{
			if( slotIdx >= 0 && slotIdx < m_gameObjectSlots.Length )
			{
				m_gameObjectSlots[slotIdx].gameObj = go;
				m_gameObjectSlots[slotIdx].isGameObjClone = isClone;
				
				_OnSetGameObjectSlot(slotIdx, go);
			}
		}
	}
	public void SetGameObjectSlot(int slotIdx, GameObject go)
	{
		if( ClientViewConst._setupData == null || ClientViewConst._setupData._sfxOn)
		{
			if( slotIdx >= 0 && slotIdx < m_gameObjectSlots.Length )
			{
				m_gameObjectSlots[slotIdx].gameObj = go;
				m_gameObjectSlots[slotIdx].isGameObjClone = false;
				
				_OnSetGameObjectSlot(slotIdx, go);
			}
		}
	}
	public void SetGameObjectSlot(string slotName, GameObject go)
	{
		if( ClientViewConst._setupData == null || ClientViewConst._setupData._sfxOn)
		{
			for(int iSlot = 0; iSlot < m_gameObjectSlots.Length; iSlot++)
			{
				SfxGameObjectSlot slot = m_gameObjectSlots[iSlot];
				if(slot.name.Equals(slotName) )
				{
					slot.gameObj = go;
					// This overload leaves isGameObjClone as it was, so an earlier clone flag
					// survives.
					_OnSetGameObjectSlot(iSlot, go);
					break;
				}
			}
		}
	}
	
	void _OnSetGameObjectSlot(int iSlot, GameObject go)
	{
		// -1 or null go means no proxy needs to connect.
		if( iSlot == -1 || go == null )
			return;
		
		SfxProxy[] proxyList = gameObject.GetComponentsInChildren<SfxProxy>();
		foreach( SfxProxy proxy in proxyList )
		{
			// Only proxies that point at this slot index reconnect.
			if( proxy.m_variantGameObjectIndex != -1 && proxy.m_variantGameObjectIndex == iSlot )
			{
				proxy.TryConnect( );
			}
		}
	}
	
	float getAnimCurrTime()
	{
		foreach (AnimationState state in animation)													// 형식을 맞추기 위해 foreach문을 쓰나 하나밖에 없음
		{
			return state.time;
		}
		return 0.0f;
	}
	
	void Awake()
	{
		Animation ani = GetComponent<Animation>();
		
		// Auto-play is turned off so that StartAnimation, called from Initialize, chooses the clip
		// and applies the speed.
		if(ani && animation.playAutomatically)
		{
			animation.playAutomatically = false;
			animation.Stop();
		}
		
		// Each container registers on Awake and unregisters in OnDestroy.
		SfxManager.instance.RegisterSfx( this );
	}
	
	void OnEnable()
	{

	}

	void OnDisable()
	{

	}
	
	// Use this for initialization
	void Start ()
	{
		if(!m_initialized)
		{
			Initialize();
		}
	}

	public void Initialize()
	{
		if (ClientViewConst._soundMgrCtrl != null && m_bgmSuppress)
		{
			// Adds to the BGM suppress count; OnDestroy removes it under the same m_bgmSuppress
			// check, so the count stays balanced.
			ClientViewConst._soundMgrCtrl._pressConut++;
		}
			
		//------Sfx디버깅용----------------------
		bool isEditMode = Application.isEditor && transform.parent && transform.parent.name == "_SFX_EDIT_";
		// Under the "_SFX_EDIT_" parent in the editor, start waits until Time.time reaches 0.5 s;
		// Update then starts the animation.
		m_delayStartForDebugging = isEditMode && Time.time < 0.5f ? true : false;
		//--------------------------------------
		
		m_anim = gameObject.GetComponent<Animation>();

		// In play mode a container with no Animation removes itself right away.
		if(m_anim == null && Application.isPlaying)
		{
			Destroy(gameObject);
			m_initialized = true;
			return;
		}	
		
		if(!m_delayStartForDebugging)
		{
			StartAnimation();
		}
		
		m_initialized = true;
	}
	
	void StartAnimation()
	{
		bool played = false;
		
		// With more than one clip, one is picked evenly, e.g. with 3 clips idx is 0, 1 or 2; with
		// one clip the default clip plays.
		if( (m_flags & Flags.RandomAnimation) == Flags.RandomAnimation)
		{
			int cnt = m_anim.GetClipCount();
			if( cnt > 1 )
			{
				int idx = UnityEngine.Random.Range(0, cnt);
				int k=0;
				foreach (AnimationState state in m_anim)
				{
					if( k++ == idx )
					{
						Debug.Log (state.clip.name);
						m_anim.Play(state.clip.name);
						// Sample applies the first frame at once, so the first rendered frame is
						// posed.
						m_anim.Sample();
						played = true;
						break;
					}
				}
			}
		}
		
		if(!played)
		{
			m_anim.Play();
			m_anim.Sample();
		}
		
		// The speed applies only to clips playing when StartAnimation runs; a later SetAnimSpeed
		// does not change them.
		if(m_animSpeed!=1.0f)
		{
			foreach(AnimationState state in animation)
			{
				state.speed = m_animSpeed;
			}
		}
	}
	
	void OnDestroy()
	{
		if(m_childContainers !=null)
		{
			// Children are destroyed with the parent; a child that is already gone is skipped.
			foreach( SfxContainer child in m_childContainers )
			{
				//언로딩PC씬 문제로 null이 아닌경우만 삭제
				if( child ) Destroy(child.gameObject);
			}
		}
		
		SfxProxy[] proxyList = gameObject.GetComponentsInChildren<SfxProxy>();
		foreach( SfxProxy proxy in proxyList )
		{
			proxy.gameObject.SetActive(false);
		}
		
		if( eventCallback != null )
		{
			// The Destroy event is sent before cloned slot objects are removed, so the handler can
			// still reach them.
			eventCallback(this, SfxEventType.Destroy, string.Empty);
		}
		
		foreach(SfxGameObjectSlot slot in m_gameObjectSlots)
		{
			// Only clones made for this container are destroyed; objects the caller passed in
			// stay.
			if(slot.gameObj && slot.isGameObjClone)
			{
				if(Application.isPlaying)
				{
					DestroyObject(slot.gameObj);
				}
				else
				{
					DestroyImmediate(slot.gameObj);
				}
			}
		}
		// Exceptions from the manager are ignored here so teardown can go on to the BGM count
		// below.
		try
		{
			SfxManager manager = SfxManager.instance;
			manager.UnregisterSfx(this);
		}
		catch(System.Exception)
		{
		}

		if (ClientViewConst._soundMgrCtrl != null && m_bgmSuppress)
		{
			ClientViewConst._soundMgrCtrl._pressConut--;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(m_delayStartForDebugging)
		{
			if( Time.time < 0.5f )
			    return;
			
			m_delayStartForDebugging = false;
			
			StartAnimation();
		}
		
		m_localTime += Time.deltaTime;
		
		// Without an animation, local time still advances but there is no follow, timeout or
		// removal check.
		if(m_anim == false)
			return;
		
		// The container follows its target every frame when BindToTarget is set or the attach type
		// is FollowTargetGameObject.
		bool usedManager = (m_flags & Flags.BindToTarget) == Flags.BindToTarget || m_attachType == SfxAttachType.FollowTargetGameObject;
		if( usedManager && Application.isPlaying==true && m_target)
		{
			InheritTransformFromParent();
		}
		
		// Keep-alive containers never remove themselves, even after a timeout.
		if( m_keepAlive ) 
			return;
		
		// A timeout of 0 means none; otherwise, e.g. with a 2 s timeout, removal starts checking
		// once m_localTime reaches 2.
		bool timeout = m_timeout == 0 ? false : m_localTime >= m_timeout;
		if(timeout)
		{
			/*
			에디터 상에서 Container 루트 오브젝트로 사용하는 것은 Sfx에 해당하는게 아니기 대문에 PlayMode에서만
			Destory(gameObject)를 호출시킨다. 
			*/
			if(Application.isPlaying == true)
			{
				m_anim.Stop();
				TryToDestroy();
			}
			return;
		}
		
		/*
		Sfx스크립트 에디터상에서는 타임라인 에디팅 중간에 stop 되거나 마지막 frame 지점을 잡고 있을 수 있기 때문에
		에디터에선 AnimationPlay 체크하지 않는다.
		*/
		if(Application.isPlaying == true)
		{
			TryToDestroy();
		}
	}
	
	void TryToDestroy()
	{
		bool animLive = false;
		// A looping clip keeps animLive true, so a container without a timeout stays until its
		// clip stops.
		if( m_anim.clip && m_anim.IsPlaying( m_anim.clip.name ) )
		{
			animLive = true;
		}
		
		//연출자 관리를 위해 무한 애니메이션 재생후 Destroy하지 않은 Sfx를 볼 수 있도록 함
		if(animLive)
			return;

		// The parent waits until every child container is gone before removing itself.
		if(ChildContainersAllDestroyed())
		{
			Destroy(gameObject);	
		}
	}
	
	bool ChildContainersAllDestroyed()
	{
		if(m_childContainers==null)
			return true;
		
		foreach( SfxContainer child in m_childContainers )
		{
			if( child )
				return false;
		}
		
		return true;
	}
	
	void InheritTransformFromParent()
	{
		// Expects m_target to be set; SetTarget can call this with a null target when the attach
		// type is not None.
		Transform target = m_target.transform;
		

		UIWidget widget = target.GetComponent<UIWidget>();
		if(widget)
		{
			// A widget is placed by its center rather than its pivot.
			transform.position = SfxUtil.GetWidgetCenter(widget);
		}
		else
		{
			transform.position = target.position;
		}
		
		transform.localRotation = target.localRotation;

		if( (m_flags & Flags.AffectByTargetScaler) == Flags.AffectByTargetScaler )
		{
			transform.localScale = SfxProxy.GetModifiedScale(m_target);
		}
	}

	public SfxParticleExtension GetDefaultParticleExtension()
	{
		return transform.GetComponentInChildren<SfxParticleExtension>();
	}

	public void SetParticlePositionFromTo( Vector3 from, Vector3 to )
	{
		SetParticlePositionFromTo( from.x, from.y, to.x, to.y );
	}
	public void SetParticlePositionFromTo( float xFrom, float yFrom, float xTo, float yTo )
	{
		if( ClientViewConst._setupData == null || ClientViewConst._setupData._sfxOn)
		{
			SfxParticleExtension pExt = transform.GetComponentInChildren<SfxParticleExtension>();
			if( pExt )
			{
				SetPosition( xFrom, yFrom );
				pExt.m_tractionPos = new Vector2( xTo, yTo );
			}
		}
	}

	//--------------------
	public void SetDigitBoardValues(int xPos, int yPos, int num)
	{
		SetPosition(xPos, yPos);
		
		SfxDigitBoard board = transform.GetComponentInChildren<SfxDigitBoard>();
		if( board )
		{
			board.number = num;
		}
	}
	
	//SfxLoader가 자신이 로드한 SFX를 노드로써 연결시켜줌
	
	public List<SfxContainer> GetChildContainers()
	{
		return m_childContainers;
	}
	
	public void AddChildContainer( SfxContainer c, CALVORASfxLoader byLoader )
	{
		if(m_childContainers == null) 
			m_childContainers = new List<SfxContainer>();
		
		m_childContainers.Add( c );
		
		c.SetParentContainer(this, byLoader);
	}
	
	public void SetParentContainer( SfxContainer c, CALVORASfxLoader byLoader)
	{
		m_parentContainer = c;
		
		m_loaderRef = byLoader;
	}
	
	/*
	연출자 관리 함수 
	*/
	
	public bool IsInfiniteSfx()
	{
		// Any wrap mode other than Default or Once counts as looping; a positive timeout makes it
		// finite again; one looping child makes the whole tree infinite.
		bool infinited = m_anim.clip.wrapMode == WrapMode.Default || m_anim.clip.wrapMode == WrapMode.Once ? false : true;
		
		if( infinited && m_timeout > 0.0f )
		{
			infinited = false;
		}
		
		if(infinited==false && m_childContainers !=null)
		{
			foreach( SfxContainer child in m_childContainers )
			{
				if(!child)
					continue;
				
				//자식 중에 하나라도 Infinite하면 리턴
				if(child.IsInfiniteSfx())
				{
					infinited = true;
					break;
				}
			}
		}
		return infinited;
	}
	
	public float GetLocalTime()
	{
		return m_localTime;
	}
	
	public void SendSfxEventFromChild(SfxEventType type, int slotIndex)
	{
		if(m_parentContainer)
		{
			if(m_loaderRef == null)
				return;

			//자식 Container에서의 gameObjectSlotIndex 값을 부모 Container의 gameObjectSlotIndex 값으로 대응시킴
			int tgtIndex = m_loaderRef.FindCoupledCallerGameObjectSlot( slotIndex );
			if(tgtIndex==-1)
				return;
			
			m_parentContainer.SendSfxEventFromChild(type, tgtIndex);
			
			return;
		}
		
		// A child with no parent link reports nothing, so events never reach a child's own
		// callback.
		if(isChild)
		{
			return;
		}
		
		if(eventCallback==null)
			return;
		
		if(slotIndex==-1)
		{
			eventCallback(this, type, string.Empty);
		}
		else
		{	
			SfxGameObjectSlot slot = GetGameObjectSlot(slotIndex);
			// An empty game-object slot sends no event.
			if(slot.gameObj)
			{
				eventCallback(this, type, slot.name);
			}
		}
	}	
	
	/*
	SfxProxy m_widgetColor 의 a 값의 초기값이 0.0f이므로, 이를 바꾸기 전에 호출하지 않으면
	Sfx가 제대로 표현되지 않음, 항상 제일 먼저 호출하여 색상 초기화 시켜주도록 한다.
	*/
	public void ResetProxiesColor()
	{
		SfxProxy[] proxyList = gameObject.GetComponentsInChildren<SfxProxy>();
		foreach( SfxProxy proxy in proxyList )
		{
			// Alpha is set to 0 after white; callers change the colour after this reset.
			proxy.m_widgetColor = Color.white;
			//reset alpha
			proxy.m_widgetColor.a = 0.0f;
		}
	}
}
[System.Serializable]
public class SfxResourceSlot
{
	public UnityEngine.Object	obj = null;
	
	public string	name = string.Empty;
	
	public string	spriteName = string.Empty;
}

[System.Serializable]
public class SfxGameObjectSlot
{
	public GameObject gameObj = null;
	
	public string	name = string.Empty;
	
	public Flags	flags;
	
	/*
	SfxComponent가 붙은 게임오브젝트이고, 로드시점에서 clone된 게임오브젝트 라면 true
	Destory시점에서 이 변수가 true로 세팅된 게임 오브젝트 들은 DestroyObject() 를 통해 삭제 시켜줌
	*/
	public bool		isGameObjClone = false;
	
	public enum Flags
	{
		CloneTarget = 0x1,
	}
}
/// <summary>
/// A bare UnityEngine.Object subclass with no members.
/// </summary>
public class SfxNullObject : UnityEngine.Object{}
