/*
 * Keeps one rewarded-video controller alive across scenes and grants free magatama only when a
 * video is watched to the end.
 */
using UnityEngine;
using UnityEngine.Advertisements;

// UnityAds（動画リワード広告）コントローラ
public class UnityAdsController : MonoBehaviour
{
	// インスタンス
	private static UnityAdsController instance = null;

	// リワード広告のプレースメント
	private const string PLACEMENT_REWARDED = "rewardedVideo";
	// 動画視聴で付与するフリーマガ玉数
	private const int MOVIE_MAG_COUNT = 1;

	// Awake
	void Awake()
	{
		// インスタンスがnullの場合
		if( null == instance )
		{
			// UnityAdsControllerインスタンス作成
			instance = this;
			// 別シーンに移動しても抹消しないように設定
			DontDestroyOnLoad( gameObject );
		}
		else
		{
			// 既に作成されている場合は削除する
			Destroy( gameObject );
		}
	}

	// UnityAdsControllerのインスタンス取得関数
	public static UnityAdsController GetInstance()
	{
		return instance;
	}

	// リワード動画表示
	public void ShowRewardedAd()
	{
		ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
		// HandleShowResult runs when playback ends, with one of three results.
		Advertisement.Show( PLACEMENT_REWARDED, options );
	}

	// 動画の視聴結果
	private void HandleShowResult( ShowResult result )
	{
		switch( result ){
		// Only a finished view is rewarded, with MOVIE_MAG_COUNT free magatama. Skipped and failed
		// views only log.
		case ShowResult.Finished:
			// 最後まで視聴したらフリーマガ玉付与
			PlayerDataController.GetInstance().PlusMagCount( Define.MAG_TYPE_FREE, MOVIE_MAG_COUNT );
			// Refreshes the HUD count after the grant, which needs a GameObject named CanvasUI
			// with UIManageView in the current scene.
			GameObject.Find( "CanvasUI" ).GetComponent<UIManageView>().InitMagCount();
			// Saves at once so the reward is written out.
			SaveLoadController.GetInstance().AutoSave();
			break;
		case ShowResult.Skipped:
			Debug.Log( "The ad was skipped before reaching the end." );
			break;
		case ShowResult.Failed:
			Debug.Log( "The ad failed to be shown." );
			break;
		}
	}
}
