/*
 * Shows the building map popup for the current day. InitDisp turns on the child of _activeBatsu
 * whose name is "Day" plus daysData, lets TuneRealTimeBatsu hide markers for doors already
 * unlocked, then places a player symbol on the frame. Start sets the pause flag and shows an
 * interstitial ad.
 */
using System;
using UnityEngine;
using UniRx;

/// <summary>
/// 館内MAPView.
/// </summary>
public class PopupMenuMapView : PopupMenuBaseView {
	[SerializeField]
	private GameObject _activeBatsu; // 該当日付のバツ玉集
	private GameObject _todayBatsuGroup; // 当日のバツ玉インスタンス
	[SerializeField]
	private GameObject _frame; // マップフレーム

	protected override void Awake() {
		base.Awake();
	}

	protected override void Start() {
		base.Start();
		// ポーズ処理
		PlayerDataController.GetInstance().pauseSts = true;
		AdfurikunManageController.GetInstance().ShowAdfurikunInterAd(0);
	}

	/// <summary>
	/// リアルタイムにバツ玉を調整する
	/// </summary>
	/// <param name="day"></param>
	/// <param name="activeBatsu"></param>
	private void TuneRealTimeBatsu(int day, GameObject activeBatsu) {
		// 開放済みドアの状態を取得し、解放済みドアの場合、バツ玉を非表示にする
		switch (day) {
		case 1:
			if (PlayerDataController.GetInstance().GetUnlockDoorData(11)) {
				// L203表示済み
				activeBatsu.transform.FindChild("BatsuWhite_3").gameObject.SetActive(false);
			}
			break;
		case 2:
			break;
		case 3:
			break;
		case 4:
			if (PlayerDataController.GetInstance().GetUnlockDoorData(61)) {
				// 浴槽表示済み
				activeBatsu.transform.FindChild("BatsuWhite_1").gameObject.SetActive(false);
			}
			break;
		case 5:
			break;
		case 6:
			if (PlayerDataController.GetInstance().GetUnlockDoorData(31)) {
				// トイレ表示済み
				activeBatsu.transform.FindChild("BatsuWhite_3").gameObject.SetActive(false);
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void InitDisp() {
		// 表示する日付に該当するバツ玉を表示する
		foreach(Transform child in _activeBatsu.transform) {
			// For daysData 3 this matches "Day3". The break stops at the first match, and other
			// children keep their current active state.
			if (child.gameObject.name.Equals(
				"Day" + PlayerDataController.GetInstance().daysData.ToString())) {
				child.gameObject.SetActive(true);
				TuneRealTimeBatsu(PlayerDataController.GetInstance().daysData, child.gameObject);
				break;
			}
		}
		InitPlayerPos();
	}
	
	/// <summary>
	/// プレイヤーの位置を初期化する
	/// </summary>
	private void InitPlayerPos() {
		GameObject zMapSymbol = _mmc.GetPopupFactory().CreateMapPlayerSymbol();
		zMapSymbol.transform.SetParent(_frame.transform, false);
		// The symbol is shown at half scale on the frame.
		zMapSymbol.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		Vector3 zPlayerPos = _mmc.player.transform.position;
		Debug.Log("Player x:" + zPlayerPos.x + " z: " + zPlayerPos.z);
		// 館内はx軸がマイナスへ遠のき、z軸がプラスで遠のく。表示ポジションは逆転するので、
		// キャラのx位置、z位置には負の倍率をかけて正負を逆転する
		int zXNum = -13;
		int zZNum = -11;
		// Example: a player at x = -20 and z = 30 gives local position (-20*-13-200, 30*-11-260) =
		// (60, -590).
		Vector3 zDisPos = new Vector3(zPlayerPos.x * zXNum - 200, zPlayerPos.z * zZNum - 260, 0);
		zMapSymbol.transform.localPosition = zDisPos;

		// マップをオーバーライドした場合の座標修正
		if (null != _mmc.room2d.transform.FindChild("toilet")) {
			zMapSymbol.transform.localPosition = new Vector3(340.0f, 20.0f, 0.0f);
		} else if (null != _mmc.room2d.transform.FindChild("bath_room")) {
			zMapSymbol.transform.localPosition = new Vector3(250.0f, 120.0f, 0.0f);
		}
	}

	/// <summary>
	/// 閉じるボタンクリック
	/// </summary>
	public override void ClickCloseButton() {
		base.ClickCloseButton();
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_12", 0f);
	}
}
