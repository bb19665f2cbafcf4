/*
 * Keeps one MonoBehaviour instance alive across scene loads and, when asked, makes the device
 * vibrate, but only while the player's vibration setting, read from PlayerDataController, is on.
 */
using UnityEngine;

public class MobileController : MonoBehaviour
{
	// インスタンス
	private static MobileController instance = null;



	// Awake
	void Awake()
	{
		// インスタンスがnullの場合
		if( null == instance )
		{
			// MobileControllerインスタンス作成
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
	
	// MobileControllerのインスタンス取得関数
	public static MobileController GetInstance()
	{
		return instance;
	}

	// ---------------------------------------
	// バイブレーション機能制御
	// ---------------------------------------

	// バイブレーション――始動
	public void StartVibration()
	{
		if( PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_VIB) ){
			Handheld.Vibrate();
		}
	}
}
