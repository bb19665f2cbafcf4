/*
 * Keeps one share controller alive across scenes. It posts a share message plus the store link to
 * Twitter or LINE through SocialWorker, and logs the numeric result as a SocialWorkerResult.
 */
using UnityEngine;
using SWorker;

// SNSシェアコントローラ
public class SnsManageController : MonoBehaviour
{
	// インスタンス
	private static SnsManageController instance = null;

	// シェアの種類
	public enum ShareType { TYPE_TITLE, TYPE_CLEAR }

	// エンディングの結果（％）
	public int dispResult;

	// Awake
	void Awake()
	{
		// インスタンスがnullの場合
		if( null == instance )
		{
			// SnsManageControllerインスタンス作成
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

	// SnsManageControllerのインスタンス取得関数
	public static SnsManageController GetInstance()
	{
		return instance;
	}

	// シェア文言
	private string ShareMessage( ShareType type )
	{
		if( type == ShareType.TYPE_CLEAR ){
			// Reads dispResult, so it must be set before sharing TYPE_CLEAR; for example, 85
			// appears as 85%.
			return "攻略率" + dispResult + "%で悪夢から目覚めた…";
		}
		// Any type other than TYPE_CLEAR gets the title message.
		return "7日間の悪夢が始まる…";
	}

	// Twitterへシェア
	public void ShareTwitter( ShareType type )
	{
		SocialWorker.PostTwitter( ShareMessage( type ), Define.STORE_REDIRECT_URL, OnResult );
	}

	// LINEへシェア
	public void ShareLine( ShareType type )
	{
		// LINE takes a single text, so the link goes on its own line after the message rather than
		// as a separate argument.
		SocialWorker.PostLine( ShareMessage( type ) + "\n" + Define.STORE_REDIRECT_URL, OnResult );
	}

	// シェア結果（プラグインは結果を番号で返す）
	private void OnResult( int res )
	{
		Debug.Log( "share : " + (SocialWorkerResult)res );
	}
}
