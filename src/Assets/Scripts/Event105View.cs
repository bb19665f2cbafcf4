/*
 * Runs event 105 over event list rows chosen by whether the player holds FILE_OLD_BOOKS, one step
 * at a time. Each row plays its sound and vibration, then either opens 2D scene 104 or shows its
 * message in a 3D dialog and ends the event. NextEvent advances the step and runs StartEvent
 * again. DestroyThisScript removes the component and clears the UI view's finish callback and
 * block layer.
 */
using UnityEngine;
using ExcelGameData;

public class Event105View : BaseEventView {
	Animator _anim;
	// Use this for initialization
	protected override void Start () {
		base.Start ();
		_eveId = 105;
		_eveList = ExcelDataController.GetInstance().GetEventListByEventId(_eveId, CheckEventType() );
		//初期状態のセット
		StartEvent ();
	}
	
	protected override void Update () {
		base.Update ();
	}

	/// <summary>
	/// ストーリー進行状態に連動してイベントを表示
	/// </summary>
	/// <returns>The event type.</returns>
	int CheckEventType(){
		// Type 2 once the file is held, otherwise type 1.
		int res = 0;

		//進行度による処理
		if (PlayerDataController.GetInstance ().CheckHasFile (Define.FILE_OLD_BOOKS)) {
			res = 2;
		} else {
			res = 1;
		}
		return res;
	}

	// イベントごとに処理数が違うので、下記は非推奨
	public override void InitDisp(){
		base.InitDisp ();
	}

	//現在のイベントデータをもとに、オブジェクトを生成する。
	public void StartEvent(){
		//リストカウントと一致しない場合
		if (_eveList.Count == _nowOrder - 1) {
			DestroyThisScript();
			return;
		}
		//制御を開始
		EventList eData = _eveList [ _nowOrder - 1];
		
		Debug.Log ("eveData action:" + eData.action );
		PlaySoundAndVib (eData);

		//2Dへ飛ぶ
		if (eData.action.Equals ("go_to_2d")) {
			//遷移先を探る
			int sceneId = 104;
			Debug.Log ("sceneId :" + sceneId);
			
			//エクセルデータから情報を得る
			Scene2d s2dInfo = ExcelDataController.GetInstance().GetScene2dInfo( sceneId, PlayerDataController.GetInstance().daysData);
			//next event が取得できていない場合は処理終了
			if (s2dInfo == null) {
				return;
			}
			
			//2dデモを初期化して、CanvasScene2Dにセット
			GameObject sceneOb = _mmc.GetScene2dFactory ().CreateScene2d (s2dInfo.prefabName, PlayerDataController.GetInstance ().daysData);
			// The prefab is named in the scene data for the current day. It is parented with
			// worldPositionStays false and given a zero local position, so it sits at the canvas
			// origin.
			sceneOb.transform.SetParent (_mmc.canvasScene2d.transform, false);
			sceneOb.transform.localPosition = new Vector3 (0f, 0f, 0f);
			sceneOb.GetComponent<Scene2DModeView> ().InitDisp( s2dInfo.sceneId );
		} else if( eData.action.Equals( "text_next" ) ){
			
		} else if( eData.action.Equals( "text" ) ){
			//メッセージ表示
			_mmc.umView.DispMsgDialog(eData.msg, "3D");
			//制御終了
			DestroyThisScript();
		}
		
		//最終番号に行ったら、制御を終了する
		if (_nowOrder == _eveList.Count) {
			// The component is removed on the final row, so with 3 rows this happens at step 3.
			DestroyThisScript();
		}
	}
	
	//次のイベントへ以降する
	public void NextEvent(){
		_nowOrder++;
		Debug.Log ("Next Event :" + _nowOrder);
		StartEvent ();
	}
	
	public void DestroyThisScript(){
		Debug.Log ("destroy this event script");
		//イベントスクリプトの削除
		Destroy (this.gameObject.GetComponent (System.Type.GetType ("Event" + _eveId.ToString () + "View")));
		//ダイアログが出なかったイベントの対応
		_umView.dispFinishMethod = null;
		//Block解除
		_umView.DestroyBlockLayer ();
	}
}
