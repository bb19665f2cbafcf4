/*
 * Keeps one achievement controller alive across scenes. The first copy to run Awake becomes the
 * shared instance and any later copy destroys itself. Start signs the local user in through
 * Unity's Social API, which reporting and showing achievements rely on.
 */
using UnityEngine;

// 実績（Game Center / Google Play Games）コントローラ
public class AchieveManageController : MonoBehaviour
{
	// インスタンス
	private static AchieveManageController instance = null;

	// 実績IDの接頭辞（ストア側の実績ID = 接頭辞 + 番号）
	private const string ACHIEVE_ID_PREFIX = "achievement_";

	// Awake
	void Awake()
	{
		// インスタンスがnullの場合
		if( null == instance )
		{
			// AchieveManageControllerインスタンス作成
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

	void Start()
	{
		// ログイン
		Social.localUser.Authenticate( success => Debug.Log( "Social authenticate : " + success ) );
	}

	// AchieveManageControllerのインスタンス取得関数
	public static AchieveManageController GetInstance()
	{
		// Returns null until some copy has run Awake.
		return instance;
	}

	// 実績解除
	public void SubmitAchievement( int achieveId )
	{
		// The store ID is the prefix plus the number, so 3 becomes "achievement_3". Progress 100.0
		// reports it as fully complete, and the result is only logged.
		Social.ReportProgress( ACHIEVE_ID_PREFIX + achieveId, 100.0, success => Debug.Log( "achievement " + achieveId + " : " + success ) );
	}

	// 実績一覧表示
	public void ShowAchievementInfo()
	{
		Social.ShowAchievementsUI();
	}

	// 実績リセット（デバッグ）
	public void ResetAchievement()
	{
		UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ResetAllAchievements( success => Debug.Log( "achievement reset : " + success ) );
	}
}
