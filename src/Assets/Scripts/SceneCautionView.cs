/*
 * Shows the launch caution screen. On Start it fades out the background music, records the caution
 * scene as current and logs a Launch screen view to Google Analytics. When its close animation
 * finishes it creates the title scene and destroys itself.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class SceneCautionView : MonoBehaviour {
	[SerializeField]
	private MainManageController mmc;
	protected GoogleAnalyticsV4 _analytics;

	// Use this for initialization
	void Start () {
		InitDisp ();
	}

	public void InitDisp(){

		mmc = GameObject.Find ("MainManageController").gameObject.GetComponent<MainManageController>();

		SingletonMonoBehaviour<AudioManager>.Instance.FadeOutBGM (1.0f);
		PlayerDataController.GetInstance().sceneSt = Define.TYPE_SCENE_CAUTION;

		_analytics = GameObject.Find("GAv4").gameObject.GetComponent<GoogleAnalyticsV4>();
		_analytics.LogScreen(new AppViewHitBuilder().SetScreenName("Launch"));
	}

	public void FinishedClosePopupAnimation() {
		mmc.CreateSceneTitle ();

		Destroy (gameObject);
	}
}
