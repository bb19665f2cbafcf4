using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// BGM・SE再生管理
public class AudioManager : SingletonMonoBehaviour<AudioManager>
{
	// SE同時再生数
	private const int SE_SOURCE_COUNT = 4;
	// BGMフェードアウトの標準速度
	private const float BGM_FADE_SPEED_RATE = 0.3f;

	// Resources内の音声フォルダ
	private const string BGM_PATH = "Audio/BGM/";
	private const string SE_PATH = "Audio/SE/";

	private AudioSource _bgmSource;
	private List<AudioSource> _seSourceList = new List<AudioSource>();
	/// <summary>
	/// Index of the next SE source. With 4 sources, a fifth sound reuses the first source and cuts
	/// off whatever it was playing.
	/// </summary>
	private int _seIndex;

	// Define.csに記載の音声
	private Dictionary<string, AudioClip> _bgmDic = new Dictionary<string, AudioClip>();
	private Dictionary<string, AudioClip> _seDic = new Dictionary<string, AudioClip>();

	// 音量（コンフィグ設定）
	private float _bgmVolume = 1f;

	// フェードアウト
	private bool _isFadeOut;
	private float _fadeSpeedRate;
	private string _nextBgmName;

	void Awake()
	{
		_bgmSource = gameObject.AddComponent<AudioSource>();
		_bgmSource.loop = true;
		for( int i = 0; i < SE_SOURCE_COUNT; i++ ){
			_seSourceList.Add( gameObject.AddComponent<AudioSource>() );
		}

		// Defineの BGM_* と SE_* を読み込む
		foreach( FieldInfo f in typeof(Define).GetFields( BindingFlags.Public | BindingFlags.Static ) ){
			string clipName = f.GetValue( null ) as string;
			if( f.Name.StartsWith( "BGM_" ) && !_bgmDic.ContainsKey( clipName ) ){
				_bgmDic.Add( clipName, Resources.Load<AudioClip>( BGM_PATH + clipName ) );
			}else if( f.Name.StartsWith( "SE_" ) && !_seDic.ContainsKey( clipName ) ){
				_seDic.Add( clipName, Resources.Load<AudioClip>( SE_PATH + clipName ) );
			}
		}
	}

	void Start()
	{
		// コンフィグのBGM・SE設定を反映
		ChangeBgmVolume( PlayerDataController.GetInstance().GetConfigData( Define.CONFIG_KEY_BGM ) ? 1f : 0f );
		ChangeSeVolume( PlayerDataController.GetInstance().GetConfigData( Define.CONFIG_KEY_SE ) ? 1f : 0f );
	}

	void Update()
	{
		if( !_isFadeOut ){
			return;
		}
		// The rate is volume lost per second. At 0.3 a fade from 1.0 takes about 3.3 s; at
		// PlayBGM's 0.9 it takes about 1.1 s.
		_bgmSource.volume -= Time.deltaTime * _fadeSpeedRate;
		if( _bgmSource.volume <= 0f ){
			_bgmSource.Stop();
			// The configured level is restored so that the next clip starts at full configured
			// volume, not at zero.
			_bgmSource.volume = _bgmVolume;
			_isFadeOut = false;
			if( !string.IsNullOrEmpty( _nextBgmName ) ){
				PlayBGM( _nextBgmName );
			}
		}
	}

	// 名前から音声を探す（BGM扱いのSEもある）
	private AudioClip FindClip( string clipName )
	{
		AudioClip clip;
		// SE is checked first, so a name in both tables gives the SE clip. A name whose file was
		// missing returns null without a log.
		if( _seDic.TryGetValue( clipName, out clip ) || _bgmDic.TryGetValue( clipName, out clip ) ){
			return clip;
		}
		Debug.Log( clipName + " is not found" );
		return null;
	}

	// BGM再生（再生中のBGMはフェードアウトしてから切り替える）
	public void PlayBGM( string bgmName, float fadeSpeedRate = 0.9f )
	{
		AudioClip clip = FindClip( bgmName );
		if( null == clip ){
			return;
		}
		// With nothing playing, the clip starts at once and any queued switch is dropped.
		if( !_bgmSource.isPlaying ){
			_nextBgmName = "";
			_bgmSource.clip = clip;
			_bgmSource.volume = _bgmVolume;
			_bgmSource.Play();
		}else if( _bgmSource.clip != clip || _isFadeOut ){
			// フェードアウト後に再生（再生中と同じBGMはフェードアウト中のみ）
			_nextBgmName = bgmName;
			// The same clip asked for during its own fade is only queued, so it restarts after the
			// fade. A different clip restarts the fade at the new rate.
			if( _bgmSource.clip != clip ){
				StartFadeOut( fadeSpeedRate );
			}
		}
	}

	// BGMフェードアウト（切り替え待ちのBGMがあればフェード後に再生）
	public void FadeOutBGM( float fadeSpeedRate = BGM_FADE_SPEED_RATE )
	{
		StartFadeOut( fadeSpeedRate );
	}

	private void StartFadeOut( float fadeSpeedRate )
	{
		// A stopped source is not faded, so Update never performs a queued switch from here.
		if( !_bgmSource.isPlaying ){
			return;
		}
		_fadeSpeedRate = fadeSpeedRate;
		_isFadeOut = true;
	}

	// SE再生
	public void PlaySE( string seName, float delay = 0f )
	{
		AudioClip clip = FindClip( seName );
		if( null == clip ){
			return;
		}
		AudioSource source = _seSourceList[_seIndex];
		_seIndex = ( _seIndex + 1 ) % _seSourceList.Count;
		source.clip = clip;
		if( 0f < delay ){
			source.PlayDelayed( delay );
		}else{
			source.Play();
		}
	}

	// SE停止
	public void StopSE()
	{
		foreach( AudioSource source in _seSourceList ){
			source.Stop();
		}
	}

	// BGM音量変更
	public void ChangeBgmVolume( float volume )
	{
		_bgmVolume = volume;
		// Both are set, so the end of a fade restores this value.
		_bgmSource.volume = volume;
	}

	// SE音量変更
	public void ChangeSeVolume( float volume )
	{
		foreach( AudioSource source in _seSourceList ){
			source.volume = volume;
		}
	}
}
