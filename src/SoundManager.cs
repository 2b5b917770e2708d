using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {
		
	// 클래스 변수
	private static SoundManager _instance;				// To access to class
	/// <summary>
	/// The level a BGM fade-in ends at.
	/// </summary>
	public float bgmVolumeScale = 0.8f;
	public float sfxVolumeScale = 1f;
	
	// 변수	
	private Dictionary<BGMSound, AudioClip> bgms;		// BGM Repository
	private Dictionary<string, AudioClip> sfxs;			// SFX Repository
	/// <summary>
	/// Next pool slot, kept in 0..15 by the wrap in PlaySFX.
	/// </summary>
	private int sfxAudioSouceSeek;
	/// <summary>
	/// Read only in Initialize; changing it later does not resize the pool.
	/// </summary>
	private int sfxAudioSouceMaxChannel = 16;
	private bool initBGM;
	
	// 사운드 On Off에 관한 변수
	public bool isEnableBGM = true;						// Enable BGM
	public bool isEnableSFX = true;						// Enable SFX
	
	// 인스펙터
	private AudioSource bgmAudioSource;					// BGM Player
	private AudioSource[] sfxAudioSource;				// SFX Player
	
	// 현재시간
	private float fadeTime = 0f;						// BGM Fade Time
	
	// BGM 변경시 Fade효과를 위해 
	private bool isChangeBGM = false;					// Change BGM Flag
	public BGMSound changeBGM;							// Want Change To BGM
	public bool isFadeIn = false;						// Change BGM Fade In
	public bool isFadeOut = false;						// Change BGN Fade Out

    // 예약된 재생시간을 기준으로 소리 GUI용으로 출력하기위해서 재생시간을 저장한다.
    public Dictionary<string, float> lastSFXPlayTime = new Dictionary<string, float>();
	
	#region Properties
	// 인스턴스
	public static SoundManager Instance
    {
        get 
		{
            if(null == _instance) 
			{
                // 처음으로 Get을 호출할 경우 인스턴스 변수를 Scene에서 찾아본다.
                _instance = FindObjectOfType(typeof(SoundManager)) as SoundManager
				;
                // 그래도 NULL인 경우
                if (!_instance) 
				{
					// 새로 만든다.
					GameObject newObject = new GameObject();
					newObject.name = "SoundManager";
                    _instance = newObject.AddComponent(typeof(SoundManager)) as SoundManager;

					_instance.Initialize();
					
					// 에디터 실행환경이면 Hierarchy View에서 Hide 한다.
                    if(Application.isPlaying) 
					{
                        if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) 
						{
                            // Hierarchy View 에서 해당 객체를 숨기는 처리이다.
                            newObject.hideFlags = HideFlags.HideAndDontSave;
                        }
                    }
					
					// 씬 이동 시 파괴되지 않게 한다.
                    DontDestroyOnLoad(newObject);
					
					// 인스턴스 설정 종료.
                }
            }

            return _instance;
        }
    }
	#endregion

	
	#region Private Functions

	void Initialize()
	{
		bgms = new Dictionary<BGMSound, AudioClip>();
		sfxs = new Dictionary<string, AudioClip>();
		
		// The sources must exist before SetEnableBGM/SetEnableSFX below, which touch them.
		sfxAudioSource = new AudioSource[sfxAudioSouceMaxChannel];
		
		// BGM 외부 플레이어
		bgmAudioSource = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;

		// SFX 외부 플레이어 추가
		for( int i = 0; i < sfxAudioSouceMaxChannel; i++ )
		{
			sfxAudioSource[i] = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
			// 0 makes effects play as 2D, ignoring listener position.
			sfxAudioSource[i].spatialBlend = 0;
		}
		
		bgmAudioSource.loop = true;
		
		isEnableBGM = Prefs.GetBoolean( PrefsKeys.SettingBGM, true );
		SetEnableBGM( isEnableBGM );

		isEnableSFX = Prefs.GetBoolean( PrefsKeys.SettingSFX, true );
		SetEnableSFX( isEnableSFX );
	}

	public bool InitializeBGM()
	{
        if (initBGM) return true;

        
        // Loads every value from INTRO up to, not including, MAX. Each file must be named exactly
        // like its enum value.
        for (BGMSound bgmSound = BGMSound.INTRO; bgmSound < BGMSound.MAX; bgmSound++)
        bgms[bgmSound] = Common.ResourceLoad( "Sound/BGM/" + bgmSound.ToString(), FileType.wav, true ) as AudioClip;

        
        initBGM = true;
		
        return true;
	}

    /// <summary>
    /// 게임이 몬주기중간에 sfx파일을 교체하는것은 위험하므로 몬주를 다 불러왔을때 메모리에서 릴리즈한다.
    /// </summary>
    public void ReleaseSFXResource()
    {
        // Cached clips are reloaded on demand by PlaySFX through PreloadSFX.
        sfxs.Clear();
    }

	/// <summary>
	/// BGM를 멈춘다.
	/// </summary> 
	public void StopBGM()
	{
		bgmAudioSource.Stop();
	}
			
	/// <summary>
	/// BGM를 재생 중인지 확인한다.
	/// </summary>
	public bool IsPlayBGM()
	{
		return bgmAudioSource.isPlaying;
	}

	/// <summary>
	/// BGM를 재생한다.
	/// </summary>
	public void PlayBGM(BGMSound bgmSound)
	{
        if (initBGM == false)
            InitializeBGM();

		// Relies on clip names matching BGMSound names; a requested track that is already playing
		// is not restarted.
		if (bgmAudioSource.clip != null && IsPlayBGM() && bgmAudioSource.clip.name == bgmSound.ToString()) return;

		isChangeBGM = true;
		changeBGM = bgmSound;
		
		// When idle, the new clip starts at volume 0 and fades in. Otherwise the current clip
		// fades out first. The fade flags are set even when BGM is disabled.
		if( !bgmAudioSource.isPlaying && bgms.ContainsKey( changeBGM ) )
		{
			bgmAudioSource.clip = bgms[ changeBGM ];
			bgmAudioSource.volume = 0;
			bgmAudioSource.loop = true;
			
			if( isEnableBGM )
				bgmAudioSource.Play();

			isFadeIn = true;
		}
		else
			isFadeOut = true;
	}

	void Update()
	{
		// BGM 변경 중 일 경우
		if( isChangeBGM )
		{
			// While BGM is disabled, a pending change stays queued and resumes when enabled.
			if( isEnableBGM )
			{
					// 현재 플레이어를 페이드 아웃 중인 경우
			if( isFadeOut )
			{
				// 1초간 페이드 인/아웃 효과를 넣는다.
				float volume = Mathf.Lerp(bgmAudioSource.volume, 0, fadeTime / 1f);
				fadeTime += Time.deltaTime;
				bgmAudioSource.volume = volume;
				
				// 페이드 아웃 종료시 페이드 인 작동
				if( volume == 0 && bgms.ContainsKey( changeBGM ) )
				{
					isFadeOut = false;
					isFadeIn = true;
					fadeTime = 0;
					bgmAudioSource.Stop();
					bgmAudioSource.clip = bgms[ changeBGM ];
					bgmAudioSource.Play();
				}
			}
			// 페이드 인 중인 경우
			else if( isFadeIn )
			{
				// 1초간 페이드 인/아웃 효과를 넣는다.
				float volume = Mathf.Lerp( 0, bgmVolumeScale, fadeTime / 1f);
				fadeTime += Time.deltaTime;
				bgmAudioSource.volume = volume;
				
				// 페이드 인 종료시 종료
				if( bgmVolumeScale == volume )
				{
					isFadeIn = false;
					fadeTime = 0;
					isChangeBGM = false;
				}				
			}
			}
		}
	}
	
	/// <summary>
	/// Shares fadeTime with the BGM fade. Source 0 stands in for the whole pool, since all are set
	/// to the same value.
	/// </summary>
	public IEnumerator FadeOutMasterVolume( float fadeOutTime )
	{
		while( bgmAudioSource.volume != 0 || sfxAudioSource[0].volume != 0 )
		{
			float volume = Mathf.Lerp( bgmVolumeScale, 0, fadeTime / fadeOutTime);
			bgmAudioSource.volume = volume;

			foreach( AudioSource tempSource in sfxAudioSource )
			{
				volume = Mathf.Lerp( sfxVolumeScale, 0, fadeTime / fadeOutTime);
				tempSource.volume = volume;
			}

			fadeTime += Time.deltaTime;
			
			yield return null;
		}

		fadeTime = 0;
	}
	
	public IEnumerator FadeInMasterVolume( float fadeInTime )
	{
		while( bgmAudioSource.volume != bgmVolumeScale || sfxAudioSource[0].volume != sfxVolumeScale )
		{
			float volume = Mathf.Lerp( 0, bgmVolumeScale, fadeTime / fadeInTime);
			bgmAudioSource.volume = volume;

			foreach( AudioSource tempSource in sfxAudioSource )
			{
				volume = Mathf.Lerp( 0, sfxVolumeScale, fadeTime / fadeInTime);
				tempSource.volume = volume;
			}
			
			fadeTime += Time.deltaTime;
			
			yield return null;
		}
		
		// Resetting here, as after the fade-out, lets the next fade start from zero.
		fadeTime = 0;
	}

	/// <summary>
	/// 특정 SFX가 재생중인지 확인한다.
	/// </summary>
	public bool IsPlayingSFX( string sfxName )
	{
		foreach( AudioSource source in sfxAudioSource )
		{
			if( source.clip != null )
				if( source.clip.name == sfxName && source.isPlaying )
					return true;
		}
		
		return false;
	}
	
	/// <summary>
    /// 효과음을 재생한다. delayTime은 0
    /// </summary>	
	public void PlaySFX( string sfxName, float delayTime = 0f, bool loop = false, float noPlayMultiTime = 0f )
	{
        // "none" is a name meaning no sound.
        if (!isEnableSFX || sfxName == "none") return;

        // 중복 재생 방지
        if( lastSFXPlayTime.ContainsKey( sfxName ) && Time.time < lastSFXPlayTime[ sfxName ] + noPlayMultiTime ) return;

        lastSFXPlayTime[sfxName] = Time.time;
		
		if( !sfxs.ContainsKey( sfxName ) )
		  if( !PreloadSFX( sfxName ) ) return;
		
		
        // 초기화
        if (delayTime != 0 || loop)
		{
            sfxAudioSource[sfxAudioSouceSeek].volume = sfxVolumeScale;
            sfxAudioSource[sfxAudioSouceSeek].clip = sfxs[sfxName];
            sfxAudioSource[sfxAudioSouceSeek].loop = loop;
            sfxAudioSource[sfxAudioSouceSeek].Play( (ulong)(44100 * delayTime));
        }
        else
            sfxAudioSource[sfxAudioSouceSeek].PlayOneShot(sfxs[ sfxName ], sfxVolumeScale);
		
		// Round robin: slot 15 wraps to 0. A later call reuses a slot and can cut off a loop still
		// playing there.
		sfxAudioSouceSeek = (sfxAudioSouceSeek + 1) % sfxAudioSouceMaxChannel;
	}
	
	/// <summary>
	/// 모든 SFX를 중지한다.
	/// </summary>
	public void AllStopSFX()
	{
		foreach( AudioSource source in sfxAudioSource )
		{
			source.Stop();
		}
	}

	/// <summary>
	/// 특정 SFX를 멈춘다.
	/// </summary>	
	public void StopSFX( string sfxName )
	{
		foreach( AudioSource source in sfxAudioSource )
		{
			if( source.clip != null )
				if( source.clip.name == sfxName )
				{
					source.Stop();
				}
		}
	}

	/// <summary>
	/// SFX를 로드한다.
	/// </summary>	
    public bool PreloadSFX(string sfxName)
    {
        if (sfxName == "none")
            return false;

        string filePath = "Sound/SFX";
        AudioClip audioClip = null;
        audioClip = Common.ResourceLoad(filePath + "/" + sfxName, FileType.wav, true) as AudioClip;

		if( null == audioClip )
		{
			audioClip = Common.ResourceLoad(filePath + "/" + sfxName, FileType.mp3, true) as AudioClip;

			if( null == audioClip )
			{
				Debug.LogWarning( "Not found SFXSound. : " + sfxName );
				return false;
			}
        }
		
        sfxs[sfxName] = audioClip;

        return true;
    }
	#endregion
	

	#region Network Functions
	/// <summary>
	/// BGM에 관한 처리 . 로그인 끝난 후 초기화
	/// </summary>	
	public void SetEnableBGM( bool _enable )
	{
		isEnableBGM = _enable;
		
		if( bgmAudioSource.clip != null )
		{
			// Play restarts the clip from the beginning, even if it was already playing.
			if( _enable )
				bgmAudioSource.Play();
			else  // 끄는 처리
				bgmAudioSource.Stop();
		}
	}
	
	/// <summary>
	/// SFX에 관한 처리
	/// </summary>	
	public void SetEnableSFX( bool _enable )
	{
		isEnableSFX = _enable;

		if(!_enable)
		{
			AllStopSFX();
            // Also silences NGUI's own UI sounds, which otherwise ignore this flag.
            NGUITools.soundVolume = 0;
        }
        else
        {
            NGUITools.soundVolume = 1;
        }
	}
	#endregion
}
