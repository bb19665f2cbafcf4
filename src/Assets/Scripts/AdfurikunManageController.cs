/*
 * Keeps one ad controller alive across scenes and forwards banner show/hide and interstitial
 * requests, each by ad index, to the AdfurikunUtility component on the same GameObject.
 */
using UnityEngine;

// アドフリくん（バナー・インタースティシャル広告）コントローラ
public class AdfurikunManageController : MonoBehaviour
{
	// インスタンス
	private static AdfurikunManageController instance = null;

	// アドフリくんSDKのコンポーネント（初回タイトル表示で有効にする）
	public AdfurikunUtility _au;

	// Awake
	void Awake()
	{
		// インスタンスがnullの場合
		if( null == instance )
		{
			// AdfurikunManageControllerインスタンス作成
			instance = this;
			// 別シーンに移動しても抹消しないように設定
			DontDestroyOnLoad( gameObject );
		}
		else
		{
			// 既に作成されている場合は削除する
			Destroy( gameObject );
		}
		// This replaces any value set in the inspector, so AdfurikunUtility must sit on this
		// GameObject for the ad calls below to reach it.
		_au = GetComponent<AdfurikunUtility>();
	}

	// AdfurikunManageControllerのインスタンス取得関数
	public static AdfurikunManageController GetInstance()
	{
		return instance;
	}

	// バナー広告表示
	public void ShowAdfurikunBannerAd( int adIdx )
	{
		_au.ShowBannerAd( adIdx );
	}

	// バナー広告非表示
	public void HideAdfurikunBannerAd( int adIdx )
	{
		_au.HideBannerAd( adIdx );
	}

	// インタースティシャル広告表示
	public void ShowAdfurikunInterAd( int adIdx )
	{
		_au.ShowInterstitialAd( adIdx );
	}
}
