/*
 * Settings popup for BGM, SE, vibration and control type, with tutorial and back-to-title buttons.
 * Start pauses play and calls InitDisp, which sets the toggles from saved config and shows a
 * banner ad. Each toggle change calls ClickConfigButton with a key; it saves the new value and
 * applies the volume or joystick change. When opened from the title scene, the popup uses opaque
 * colours, disables the tutorial and back-title buttons, and hides the control section. Closing
 * hides the banner only outside the title scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UniRx;
using System.Net.NetworkInformation;

/// <summary>
/// コンフィグポップアップビュー
/// </summary>
public class PopupMenuConfigView : PopupMenuBaseView {

	[SerializeField] private GameObject	_frame;
	[SerializeField] private GameObject	_bgmBtn;
	[SerializeField] private GameObject	_seBtn;
	[SerializeField] private GameObject	_vibBtn;
	[SerializeField] private GameObject _typeBtnA;
	[SerializeField] private GameObject _typeBtnB;

	[SerializeField] private GameObject _tuto;
	[SerializeField] private GameObject _backTitle;
	[SerializeField] private GameObject _control;
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected override void Awake () {
		base.Awake();
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	protected override void Start () {
		base.Start();
		
		// Cleared by the base class when the close animation finishes.
		PlayerDataController.GetInstance().pauseSts = true;

		InitDisp();
	}

	/// <summary>
	/// Inits the disp.
	/// </summary>
	public void InitDisp () {
		DispConfig();
		// 広告表示
		AdfurikunManageController.GetInstance().ShowAdfurikunBannerAd(0);
	}

	/// <summary>
	/// Disps the config.
	/// </summary>
	public void DispConfig() {
		
		// BGM
		if(PlayerDataController.GetInstance().GetConfigData( Define.CONFIG_KEY_BGM )){
			// Toggles are only switched on here; a false setting leaves each toggle as the prefab
			// set it.
			_bgmBtn.GetComponent<Toggle>().isOn = true;
		}else{
		}
		
		// SE
		if(PlayerDataController.GetInstance().GetConfigData( Define.CONFIG_KEY_SE )){
			_seBtn.GetComponent<Toggle>().isOn = true;
			
		}else{
			
		}

		// VIB
		if(PlayerDataController.GetInstance().GetConfigData( Define.CONFIG_KEY_VIB )){
			_vibBtn.GetComponent<Toggle>().isOn = true;
			
		}else{
			
		}

		// CON　タイプ
		if(PlayerDataController.GetInstance().GetConfigData( Define.CONFIG_KEY_CONTROL )){
			// True selects type A and false selects type B, the same mapping ClickConfigButton
			// uses when it saves.
			_typeBtnA.GetComponent<Toggle>().isOn = true;
			
		}else{
			_typeBtnB.GetComponent<Toggle>().isOn = true;
		}

		// タイトル
		if ( PlayerDataController.GetInstance().sceneSt == SceneFlag._TITLE ) {
			// In the title scene the background becomes fully opaque black and the frame white.
			GetComponent<Image>().color = new Color( 0.0f, 0.0f, 0.0f, 1.0f );
			_frame.GetComponent<Image>().color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );

			_tuto.GetComponent<Button>().interactable = false;
			_backTitle.GetComponent<Button>().interactable = false;
			_control.SetActive(false);
		}

	}

	/// <summary>
	/// Disables the same two buttons as the title-scene branch of DispConfig, without hiding the
	/// control section.
	/// </summary>
	public void HideTutorialBtn () {
		_tuto.GetComponent<Button>().interactable = false;
		_backTitle.GetComponent<Button>().interactable = false;
	}

	/// <summary>
	/// Clicks the config button.
	/// </summary>
	public void ClickConfigButton(int type){

		Debug.Log("Click Config Btn type : " + type);
		var atras = Resources.LoadAll<Sprite>("Atlas/UIAtlas");
		switch(type){
		
		// BGM
		case	Define.CONFIG_KEY_BGM:
			// A setting is turned off only when it is saved as on and its toggle is now off; every
			// other case stores true. For example, saved true with the toggle off gives false and
			// volume 0, while saved false with the toggle on gives true and volume 1.
			if( PlayerDataController.GetInstance().GetConfigData( Define.CONFIG_KEY_BGM ) && !_bgmBtn.GetComponent<Toggle>().isOn ){
				PlayerDataController.GetInstance().SetConfigData( Define.CONFIG_KEY_BGM, false );
				SingletonMonoBehaviour<AudioManager>.Instance.ChangeBgmVolume(0f);
			}else{
				PlayerDataController.GetInstance().SetConfigData( Define.CONFIG_KEY_BGM, true );
				SingletonMonoBehaviour<AudioManager>.Instance.ChangeBgmVolume(1f);
			}
			break;
			
			// SE
		case	Define.CONFIG_KEY_SE:
			if( PlayerDataController.GetInstance().GetConfigData( Define.CONFIG_KEY_SE ) && !_seBtn.GetComponent<Toggle>().isOn ){
				PlayerDataController.GetInstance().SetConfigData( Define.CONFIG_KEY_SE, false );
				SingletonMonoBehaviour<AudioManager>.Instance.ChangeSeVolume(0f);
				
			}else{
				PlayerDataController.GetInstance().SetConfigData( Define.CONFIG_KEY_SE, true );
				SingletonMonoBehaviour<AudioManager>.Instance.ChangeSeVolume(1f);
				
			}
			break;
		
//VIB
		case	Define.CONFIG_KEY_VIB:
			// Same rule as BGM and SE, but with no audio change.
			if( PlayerDataController.GetInstance().GetConfigData( Define.CONFIG_KEY_VIB ) && !_vibBtn.GetComponent<Toggle>().isOn ){
				PlayerDataController.GetInstance().SetConfigData( Define.CONFIG_KEY_VIB, false );
			}else{
				PlayerDataController.GetInstance().SetConfigData( Define.CONFIG_KEY_VIB, true );
			}
			break;


// タイプ
		case	Define.CONFIG_KEY_CONTROL:
			bool type4;
			// The control type follows toggle A directly, and the joystick is then rebuilt through
			// InitJoyStick so the change applies at once.
			if( _typeBtnA.GetComponent<Toggle>().isOn ){
				type4 = true;
			}else{
				type4 = false;
			}
			
			PlayerDataController.GetInstance().SetConfigData( Define.CONFIG_KEY_CONTROL, type4 );
			Debug.Log("con type:"+PlayerDataController.GetInstance().GetConfigData( Define.CONFIG_KEY_CONTROL ));

			
			_mmc.umView.InitJoyStick();
		break;

		// Any other type value changes nothing.
		default:
			
			break;
			
		}
	}

	/// <summary>
	/// Clicks the back title.
	/// </summary>
	public void ClickBackTitle () {
		
		// Starts the close animation first, then passes this popup to the title-return handling.
		ClickCloseButton();

		// タイトルへ戻る処理
		_mmc.umView.ClickBackTitle( gameObject );
	}

	/// <summary>
	/// Clicks the tutorial.
	/// </summary>
	public void ClickTutorial () {

		_mmc.umView.DispTutorialPopupAll();
	}

	public override void ClickCloseButton(){
		base.ClickCloseButton();
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_12");

		// The banner stays up when the popup is closed in the title scene.
		if( PlayerDataController.GetInstance().sceneSt != SceneFlag._TITLE ) {
			AdfurikunManageController.GetInstance().HideAdfurikunBannerAd(0);
		}

	}
}
