using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
///  メイン管理コントローラ.
///  3Dの家（部屋）、画面の流れ（注意→タイトル→現実パート→夢）、日数の進行を管理する。
/// </summary>
public class MainManageController : MonoBehaviour
{
	/// <summary>
	/// プレイヤー（子にカメラ FirstPersonCharacter）
	/// </summary>
	public GameObject player;

	/// <summary>
	/// イベント管理コントローラ
	/// </summary>
	public EventManageController emc;

	/// <summary>
	/// UI管理ビュー（CanvasUI）
	/// </summary>
	public UIManageView umView;

	/// <summary>
	/// ポップアップ・シーン用キャンバス、2D画面用キャンバス、HUD用キャンバス
	/// </summary>
	public GameObject canvasMainPopup;
	public GameObject canvasScene2d;
	public GameObject canvasUI;

	/// <summary>
	/// 2D部屋（トイレ・風呂場・チュートリアル部屋）の親
	/// </summary>
	public GameObject room2d;

	/// <summary>
	/// 部屋リスト（添字は部屋ID 1:玄関 2:子供部屋 3:リビング 4:ホール 5:台所 6:倉庫 7:土間 8:トイレ 9:廊下、0は未使用）
	/// </summary>
	public GameObject[] roomObjList;

	/// <summary>
	/// 家の中のスタート位置
	/// </summary>
	[SerializeField]
	Vector3 _startPos;

	/// <summary>
	/// 部屋の初期状態（日が替わるたびにここから作り直す）
	/// </summary>
	GameObject[] _roomTemplates;
	bool _roomInit;

	void Awake ()
	{
		// Set in Awake so the back reference exists before any Start runs.
		emc.mmc = this;

		// Index 0 is unused, so both arrays keep null there and every loop starts at 1.
		_roomTemplates = new GameObject[roomObjList.Length];
		for (int i = 1; i < roomObjList.Length; i++) {
			// The original is deactivated so the copy is created inactive and runs none of its
			// scripts. The original is reactivated right after.
			roomObjList[i].SetActive(false);
			// Copies are taken before InitRoomObject places anything, so they hold the untouched
			// room state.
			_roomTemplates[i] = Instantiate(roomObjList[i]);
			// Keeps the original name instead of the "(Clone)" suffix, so rebuilt rooms keep the
			// same name.
			_roomTemplates[i].name = roomObjList[i].name;
			roomObjList[i].SetActive(true);
		}
	}

	void Start ()
	{
		//セーブデータの日の部屋を用意
		InitRoomObject();
		// Resumes the movie cooldown from the saved time after a restart.
		CalculateRecoverySec();

		//注意画面から開始
		SetMainPopup(GetPopupFactory().CreateSceneCaution());
	}

	/// <summary>
	/// 3Dモードのタッチ：指の先にあるオブジェクトへ
	/// </summary>
	void Update ()
	{
		if (!Input.GetMouseButtonDown(0)) {
			return;
		}
		//恐怖演出中・メニュー表示中・夢以外・2D画面表示中は受け付けない
		PlayerDataController pdc = PlayerDataController.GetInstance();
		// Any child under canvasScene2d means a 2D screen is open.
		if (pdc.pauseSts || Define.TYPE_SCENE_DREAM != pdc.sceneSt || 0 != canvasScene2d.transform.childCount) {
			return;
		}
		RaycastHit hit;
		// Only the nearest collider under the pointer counts. An object without BaseObjectView is
		// ignored.
		if (!Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
			return;
		}
		BaseObjectView view = hit.collider.gameObject.GetComponent<BaseObjectView>();
		if (null != view) {
			view.TouchThis();
		}
	}

	// ---------------------------------------
	// ファクトリ
	// ---------------------------------------
	public PopupMainFactory GetPopupFactory() { return GetComponent<PopupMainFactory>(); }
	/// <summary>
	/// Each getter calls GetComponent, so every factory must sit on this same GameObject.
	/// </summary>
	public RoomObjectFactory GetRoomObjFactory() { return GetComponent<RoomObjectFactory>(); }
	public Scene2dFactory GetScene2dFactory() { return GetComponent<Scene2dFactory>(); }
	public RoomFactory GetRoomsFactory() { return GetComponent<RoomFactory>(); }
	public ItemFactory GetItemFactory() { return GetComponent<ItemFactory>(); }
	public FileFactory GetFileFactory() { return GetComponent<FileFactory>(); }
	public CharaFactory GetCharaFactory() { return GetComponent<CharaFactory>(); }

	/// <summary>
	/// ポップアップ・シーンをCanvasMainPopupの一番上に置く
	/// </summary>
	internal GameObject SetMainPopup(GameObject obj)
	{
		// The false argument keeps the prefab's local layout. As the last child, the popup draws
		// above earlier ones.
		obj.transform.SetParent(canvasMainPopup.transform, false);
		obj.transform.localPosition = Vector3.zero;
		return obj;
	}

	// ---------------------------------------
	// 画面
	// ---------------------------------------
	public void CreateSceneTitle()
	{
		SetMainPopup(GetPopupFactory().CreateSceneTitle());
	}

	public void CreateSceneGameOver()
	{
		SetMainPopup(GetPopupFactory().CreateSceneGameOver()).GetComponent<SceneGameOverView>().InitDisp();
	}

	public void CreateSceneEnding()
	{
		SetMainPopup(GetPopupFactory().CreateSceneEnding());
	}

	public void CreateSceneEndingResult(int edType)
	{
		SetMainPopup(GetPopupFactory().CreateSceneEndingResult()).GetComponent<SceneEndingResultView>().InitDisp(edType);
	}

	/// <summary>
	/// 2D部屋（"bath_room"など）を作る
	/// </summary>
	public GameObject CreateRoom2d(string rName)
	{
		GameObject roomObj = GetRoomsFactory().CreateRoomObject(rName);
		roomObj.transform.SetParent(room2d.transform, false);
		roomObj.transform.localPosition = Vector3.zero;
		return roomObj;
	}

	/// <summary>
	/// 夢の中のBGM
	/// </summary>
	public void InitDreamBgm()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM(Define.BGM_LOOP_NORMAL);
	}

	// ---------------------------------------
	// 3Dの家
	// ---------------------------------------
	/// <summary>
	/// その日の家を用意してプレイヤーをスタート位置に置く
	/// </summary>
	public void InitMainScene()
	{
		InitRoomObject();
		emc.ResetTerrorEvent();
		// The look-at target is cleared before the teleport so the camera is not pulled back
		// toward it.
		player.GetComponent<FirstPersonControllerEx>().RemoveLookAtTarget();
		player.transform.position = _startPos;
		player.transform.rotation = Quaternion.identity;
	}

	/// <summary>
	/// 各部屋にその日のアイテム・ファイル・オブジェクトを置く（二回目からは部屋を初期状態から作り直す）
	/// </summary>
	public void InitRoomObject()
	{
		for (int i = 1; i < roomObjList.Length; i++) {
			// The first call keeps the scene's own rooms. Later calls swap each one for a fresh
			// copy of its template.
			if (_roomInit) {
				GameObject old = roomObjList[i];
				roomObjList[i] = Instantiate(_roomTemplates[i]);
				roomObjList[i].name = old.name;
				// The new room takes the old room's parent and name, so anything locating rooms by
				// hierarchy or name still finds it.
				roomObjList[i].transform.SetParent(old.transform.parent, false);
				// Destroy only takes effect at the end of the frame, so the old room is hidden
				// first and stops receiving touches meanwhile.
				old.SetActive(false);
				Destroy(old);
				roomObjList[i].SetActive(true);
			}
			roomObjList[i].GetComponent<RoomBaseController>().InitRoomObject(i);
		}
		if (_roomInit) {
			//人形は部屋と一緒に消えたので置き直す
			emc.StartCreateJapanDoll();
		}
		// Set only after the loop, so on the first call no room is replaced and no doll is
		// re-created.
		_roomInit = true;
	}

	/// <summary>
	/// 操作説明の部屋（1日目の始め）
	/// </summary>
	public void StartTutorialRoom()
	{
		GameObject room = CreateRoom2d("tutorial_entrance");
		player.transform.position = room.transform.position;
		player.transform.rotation = Quaternion.identity;
		umView.DispTutorialPopup(Define.TYPE_TUTORIAL_CTL);
	}

	public void FinishTutorialRoom()
	{
		// Must follow StartTutorialRoom. It finds that room by the name it was created with.
		Destroy(room2d.transform.FindChild("tutorial_entrance").gameObject);
		player.transform.position = _startPos;
		player.transform.rotation = Quaternion.identity;
	}

	/// <summary>
	/// 恐怖演出のゴーストを全て消す（人形は残す）
	/// </summary>
	public void DeleteAllGhost()
	{
		for (int i = 1; i < roomObjList.Length; i++) {
			foreach (BaseGhostView ghost in roomObjList[i].GetComponentsInChildren<BaseGhostView>(true)) {
				// Dolls are kept. InitRoomObject re-creates them only when rooms are rebuilt.
				if (!(ghost is JapanDollView)) {
					Destroy(ghost.gameObject);
				}
			}
		}
	}

	// ---------------------------------------
	// 進行・所持品
	// ---------------------------------------
	/// <summary>
	/// 物語の進行を進める（戻さない）
	/// </summary>
	public void UpdateStoryProgress(int progress)
	{
		// A lower value never lowers progress, but the save still happens.
		if (progress > PlayerDataController.GetInstance().storyProgress) {
			PlayerDataController.GetInstance().storyProgress = progress;
		}
		SaveLoadController.GetInstance().AutoSave();
	}

	public void GetItem(int itemId)
	{
		ClassHasItem hasItem = new ClassHasItem();
		hasItem.itemId = itemId;
		hasItem.equip = false;
		PlayerDataController.GetInstance().SetHasItem(hasItem);

		//物語の鍵になるアイテム
		switch (itemId) {
		case Define.ITEM_CHILD_KEY:		UpdateStoryProgress(Define.PROGRESS_FIRST_GET_CHILD_KEY);		break;
		case Define.ITEM_EXTENSION_CODE:	UpdateStoryProgress(Define.PROGRESS_FIRST_GET_EXTENSON_CODE);	break;
		case Define.ITEM_BAR:			UpdateStoryProgress(Define.PROGRESS_SECOND_GET_BAR);			break;
		case Define.ITEM_CASSETTE:		UpdateStoryProgress(Define.PROGRESS_SECOND_GET_CASSETTE);		break;
		case Define.ITEM_IRON_NAIL:		UpdateStoryProgress(Define.PROGRESS_FOURTH_GET_ICON_NAIL);		break;
		case Define.ITEM_BATH_KEY:		UpdateStoryProgress(Define.PROGRESS_FOURTH_GET_BATH_KEY);		break;
		case Define.ITEM_REMOTE_CTL:		UpdateStoryProgress(Define.PROGRESS_SIXTH_GET_REMOTE_CTL);		break;
		// Story items save through UpdateStoryProgress; all other items save here, so every pickup
		// saves exactly once.
		default:						SaveLoadController.GetInstance().AutoSave();					break;
		}
	}

	public void GetFile(int fileId)
	{
		ClassHasFile hasFile = new ClassHasFile();
		hasFile.fileId = fileId;
		hasFile.opened = false;
		PlayerDataController.GetInstance().SetHasFile(hasFile);
		SaveLoadController.GetInstance().AutoSave();
	}

	public void DeleteItem(int itemId)
	{
		PlayerDataController.GetInstance().RemoveHasItem(itemId);
		umView.InitDispItem();
	}

	// ---------------------------------------
	// 日数
	// ---------------------------------------
	/// <summary>
	/// その日を始めからやり直す（その日に手に入れた物と見た恐怖演出を消す）
	/// </summary>
	public void ExecRestartDays()
	{
		PlayerDataController pdc = PlayerDataController.GetInstance();
		int days = pdc.daysData;
		pdc.DeleteHasItemDaysRestart(days);
		pdc.DeleteHasFileDays(days);
		pdc.DeleteTerrorEffectDays(days);
		pdc.power = Define.MAX_POWER;
		pdc.wakeUp = false;
		// Each day starts at progress (day - 1) * 10 + 1. Day 3 gives 21.
		pdc.storyProgress = (days - 1) * 10 + 1;
		SaveLoadController.GetInstance().AutoSave();
	}

	public void ExecRestartDaysDebug(int days)
	{
		PlayerDataController.GetInstance().daysData = days;
		ExecRestartDays();
	}

	/// <summary>
	/// 一日の終わり：寿命のアイテムを消して次の日の現実パートへ、7日目の後はエンディングへ
	/// </summary>
	public void ExecEndOfDays()
	{
		PlayerDataController pdc = PlayerDataController.GetInstance();
		// Runs before the day check, so day-limited items are also gone when the ending starts.
		pdc.DeleteHasItemDays(pdc.daysData);
		// From day 7 on, the ending is shown without advancing the day or saving.
		if (7 <= pdc.daysData) {
			CreateSceneEnding();
			return;
		}
		pdc.PlusDays();
		pdc.wakeUp = false;
		// Uses the day after PlusDays, with the same formula as ExecRestartDays.
		pdc.storyProgress = (pdc.daysData - 1) * 10 + 1;
		// Uses SaveAll here rather than the AutoSave used elsewhere.
		SaveLoadController.GetInstance().SaveAll();
		umView.ClickRealPart();
	}

	/// <summary>
	/// マガタマでコンティニュー（体力は回復済み）
	/// </summary>
	public void ExecContinue()
	{
		DeleteAllGhost();
		emc.StopTerrorEvent();
		player.GetComponent<FirstPersonControllerEx>().RemoveLookAtTarget();
		umView.InitInterFace();
		SaveLoadController.GetInstance().AutoSave();
	}

	/// <summary>
	/// 動画視聴後、次に視聴できるまでの待ち時間
	/// </summary>
	public void CalculateRecoverySec()
	{
		PlayerDataController pdc = PlayerDataController.GetInstance();
		// When no movie cooldown is active, nothing is scheduled.
		if (!pdc.movieFlg) {
			return;
		}
		// Remaining wait is MOVIE_RECOVERY_SEC minus seconds elapsed since movieRecovTime. With
		// 600 and 200 elapsed, 400 remain. Once past the deadline, the clamp makes it fire on the
		// next frame.
		float sec = Define.MOVIE_RECOVERY_SEC - (float)(System.DateTime.Now - pdc.movieRecovTime).TotalSeconds;
		// Cancelling first means repeated calls never stack several timers.
		CancelInvoke("RecoveryMovie");
		Invoke("RecoveryMovie", Mathf.Max(sec, 0f));
	}

	void RecoveryMovie()
	{
		PlayerDataController.GetInstance().movieFlg = false;
		SaveLoadController.GetInstance().AutoSave();
	}
}
