/*
 * Runs event 202 over event list rows chosen by whether FILE_WALL_GRAFITTI is held, one step at a
 * time. Each row plays its sound and vibration, then may grant that file through a popup, show a
 * 3D message, or show a 2D message whose NextEvent callback moves to the next row under a UI block
 * layer. DestroyThisScript removes the component and releases the block layer.
 */
using UnityEngine;

public class Event202View : BaseEventView {
	Animator _anim;
	// Use this for initialization
	protected override void Start () {
		base.Start ();
		_eveId = 202;
		_eveList = ExcelDataController.GetInstance().GetEventListByEventId(_eveId, CheckEventType() );
		
		//初期状態のセット
		StartEvent ();
	}

	// Update is called once per frame
	protected override void Update () {
		base.Update ();
	}

	/// <summary>
	/// ストーリー進行状態に連動してイベントを表示
	/// </summary>
	/// <returns>The event type.</returns>
	int CheckEventType(){
		// Type 1 once the file is held, otherwise type 2.
		int res = 0;

		//進行度による処理
		if (PlayerDataController.GetInstance ().CheckHasFile (Define.FILE_WALL_GRAFITTI)) { //レコーダー１
			res = 1;
		} else {
			res = 2;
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
			//制御を終了する
			DestroyThisScript();
			return;
		}
		//制御を開始
		ExcelGameData.EventList eData = _eveList [ _nowOrder - 1];

		Debug.Log ("eveData action:" + eData.action );
		PlaySoundAndVib (eData);

		// A go_to_2d row does nothing beyond its sound and vibration.
		if( eData.action.Equals ("go_to_2d")) {
		} else if (eData.action.Equals ("get_archive")) {
			//ポップアップを開く
			GameObject pop = _mmc.GetPopupFactory ().CreatePopupGetFile ();
			pop.transform.SetParent (_mmc.canvasMainPopup.transform, false);
			pop.transform.localPosition = new Vector3 (0f, 0f, 0f);
			//レコーダー１のデータを持ってくる
			ExcelGameData.FileInfo fInfo = ExcelDataController.GetInstance ().GetFileByFileId (Define.FILE_WALL_GRAFITTI);
			//ポップアップを初期処理
			pop.GetComponent<PopupGetFileView> ().InitDisp (fInfo, null);

		} else if (eData.action.Equals ("text")) {
			//メッセージ表示
			_mmc.umView.DispMsgDialog (eData.msg, "3D");
		} else if (eData.action.Equals ("text_next")) {
			//吹き出しが消えたら、制御を開始する。
			//一時系統するためにブロックレイヤーを起動（同時に処理が走る場合はブロックレイヤーの解除処理が行われないまま２つの処理が行われて、全体を制御するUIViewオブジェクトがnullになる。）
			_umView.DispBlockLayer ();
			// NextEvent is the dialog's callback, and in this event DestroyThisScript is where the
			// block layer raised just above is released.
			_mmc.umView.DispMsgDialog (eData.msg, "2D", NextEvent);
		}
		
		//最終番号に行ったら、制御を終了する
		if (_nowOrder == _eveList.Count) {
			// The component is removed on the final row, so with 2 rows this happens at step 2.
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
