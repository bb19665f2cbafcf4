/*
 * Runs event 101 as a chain of event list rows, chosen by story progress. Each row plays its sound
 * and vibration, then either opens 2D scene 102 or toggles this object's animated open state and
 * the collider of its item_2 child. NextEvent advances the step counter, which counts from 1, and
 * runs StartEvent again. Once the last row has run, DestroyThisScript removes the component and
 * releases the UI block layer.
 */
using UnityEngine;
using ExcelGameData;

public class Event101View : BaseEventView {
	Animator _anim;

	[SerializeField]GameObject _kuma;
	// Use this for initialization
	protected override void Start () {
		base.Start ();

		_eveId = 101;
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
		// Type 2 once progress has reached PROGRESS_FIRST_OPENED_DRAWER, otherwise type 1; the
		// type picks which rows GetEventListByEventId returns.
		int res = 0;

		//進行度による処理
		if (PlayerDataController.GetInstance ().storyProgress >= Define.PROGRESS_FIRST_OPENED_DRAWER) {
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
			// With an empty list, Count is 0 and the step is 1, so the event ends at once; with 3
			// rows, step 4 lands here after the last row.
			DestroyThisScript();
			return;
		}

		//制御を開始
		EventList eData = _eveList [ _nowOrder - 1];
		
		Debug.Log ("eveData action:" + eData.action );

		PlaySoundAndVib (eData);

		//2Dへ飛ぶ
		if (eData.action.Equals ("go_to_2d")) {
			int sceneId = 102;
			Debug.Log ("sceneId :" + sceneId);

			//エクセルデータから情報を得る
			Scene2d s2dInfo = ExcelDataController.GetInstance().GetScene2dInfo( sceneId, PlayerDataController.GetInstance().daysData);
			//next event が取得できていない場合は処理終了
			if (s2dInfo == null) {
				// Returning here skips the last-row check, so the component stays in place on this
				// path.
				return;
			}
			
			//2dデモを初期化して、CanvasScene2Dにセット
			GameObject sceneOb = _mmc.GetScene2dFactory ().CreateScene2d (s2dInfo.prefabName, PlayerDataController.GetInstance ().daysData);
			sceneOb.transform.SetParent (_mmc.canvasScene2d.transform, false);
			sceneOb.transform.localPosition = new Vector3 (0f, 0f, 0f);
			sceneOb.GetComponent<Scene2DModeView> ().InitDisp( s2dInfo.sceneId );
		} else if (eData.action.Equals ("3d")){

			//子オブジェクトが健在の場合のみ、代入処理をする
			if(null != transform.FindChild("item_2") ){
				_kuma = transform.FindChild("item_2").gameObject;
			}
			_anim = this.gameObject.GetComponent<Animator> ();
			//アニメーションを開始
			if (_anim.GetBool ("opened")) {
				_anim.SetBool ("opened", false);
				//くまがいる場合のみ、くまの当たり判定を消す
				if(null != _kuma){
					_kuma.GetComponent<BoxCollider> ().enabled = false;
				}
			}else{
				_anim.SetBool ("opened", true);
				//くまがいる場合のみ、くまの当たり判定をオンにする
				if(null != _kuma ){
					_kuma.GetComponent<BoxCollider>().enabled = true;
				}
			}

			//音声(開く音)
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE( "common_4", 0.0f );
		}
		
		if (_nowOrder == _eveList.Count) {
			//objectの掃除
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
