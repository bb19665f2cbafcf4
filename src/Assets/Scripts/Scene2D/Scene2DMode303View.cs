/*
 * Runs a 4x4 sliding-tile puzzle with positions 0–15 in row order and one empty slot tracked by
 * holeIdx. Start lays out the tiles from a random layout read from the data tables and then builds
 * the adjacency table. A tapped tile moves only when the hole is one of its neighbours, and it
 * swaps slots with the hole. After each move finishes, the layout is checked against
 * _currectValue; a solved board snaps the tiles home, records progress and walks event list 303/3,
 * where some rows change room objects and advance without waiting for a dialog.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using ExcelGameData;
using UniRx;


/** シーン：チャレンジルーム（スライドパズル）のスクリプト **/
public class Scene2DMode303View : Scene2DModeView {
	[SerializeField]
	private GameObject _btnGroup;
	[SerializeField]
	private GameObject _clearBtn;
	
	[SerializeField]
	private int _nowOrder;
	[SerializeField]
	private List<int> _currectValue = new List<int>();
	/// <summary>
	/// Local position of each of the 16 slots, indexed by position number; tiles and the hole share
	/// this numbering.
	/// </summary>
	[SerializeField]
	private List<Vector2> _posMap = new List<Vector2>();
	/// <summary>
	/// Maps each position to the positions it shares an edge with; InitAllowData fills it.
	/// </summary>
	private Dictionary<int,List<int>> _tileAllow = new Dictionary<int,List<int>>();
	[SerializeField]
	private Dictionary<int, Dictionary<int,int>> _templeteList = new Dictionary<int, Dictionary<int, int>> ();
	
	/// <summary>
	/// The hole starts in slot 15, bottom right, and PressPuzzleBtn moves it to wherever the tapped
	/// tile came from.
	/// </summary>
	[SerializeField]
	int holeIdx = 15;
	
	protected override void Awake (){
		base.Awake();
		_nowOrder = 1;
	}
	
	protected override void Start (){
		base.Start();
		this.InitPuzzleData ();
		InitAllowData();
	}
	
	private void InitPuzzleData(){
		// Each entry names a tile by puzzleId, which must match a child object's name under
		// _btnGroup, along with the slot it starts in.
		List<SlidePuzzle> spuzList = ExcelDataController.GetInstance ().GetSlidePuzzleRandom ();
		foreach (SlidePuzzle spuz in spuzList) {
			Debug.Log(" grpid:" + spuz.groupId + " puzId:" + spuz.puzzleId + " posIdx:" + spuz.posIdx);
			Vector2 nowPos = _posMap[spuz.posIdx];
			GameObject btnObj = _btnGroup.transform.FindChild (spuz.puzzleId.ToString ()).gameObject;
			btnObj.transform.localPosition = nowPos;
			// The tile view keeps its own slot number, which JudgeComplete reads later.
			btnObj.GetComponent<SlidePuzzleBtnView> ().posIdx = spuz.posIdx;
		}
		
	}
	
	/// <summary>
	/// A slot's neighbours are the slots one left or right in the same row and one row up or down:
	/// position 5 gets 1, 4, 6 and 9, while corner 0 gets only 1 and 4. Dictionary.Add throws on an
	/// existing key, so this must run only once per instance.
	/// </summary>
	private void InitAllowData(){
		List<int> templete0 = new List<int>();
		int posIdx = 0;
		templete0.Add(1);templete0.Add(4);
		_tileAllow.Add(posIdx,templete0);
		
		List<int> templete1 = new List<int>();
		posIdx = 1;
		templete1.Add(0);templete1.Add(2);templete1.Add(5);
		_tileAllow.Add(posIdx,templete1);
		
		List<int> templete2 = new List<int>();
		posIdx = 2;
		templete2.Add(1);templete2.Add(3);templete2.Add(6);
		_tileAllow.Add(posIdx,templete2);
		
		List<int> templete3 = new List<int>();
		posIdx = 3;
		templete3.Add(2);templete3.Add(7);
		_tileAllow.Add(posIdx,templete3);
		
		List<int> templete4 = new List<int>();
		posIdx = 4;
		templete4.Add(0);templete4.Add(5);templete4.Add(8);
		_tileAllow.Add(posIdx,templete4);
		
		List<int> templete5 = new List<int>();
		posIdx = 5;
		templete5.Add(1);templete5.Add(4);templete5.Add(6);templete5.Add(9);
		_tileAllow.Add(posIdx,templete5);
		
		List<int> templete6 = new List<int>();
		posIdx = 6;
		templete6.Add(2);templete6.Add(5);templete6.Add(7);templete6.Add(10);
		_tileAllow.Add(posIdx,templete6);
		
		List<int> templete7 = new List<int>();
		posIdx = 7;
		templete7.Add(3);templete7.Add(6);templete7.Add(11);
		_tileAllow.Add(posIdx,templete7);
		
		List<int> templete8 = new List<int>();
		posIdx = 8;
		templete8.Add(4);templete8.Add(9);templete8.Add(12);
		_tileAllow.Add(posIdx,templete8);
		
		List<int> templete9 = new List<int>();
		posIdx = 9;
		templete9.Add(5);templete9.Add(8);templete9.Add(10);templete9.Add(13);
		_tileAllow.Add(posIdx,templete9);
		
		List<int> templete10 = new List<int>();
		posIdx = 10;
		templete10.Add(6);templete10.Add(9);templete10.Add(11);templete10.Add(14);
		_tileAllow.Add(posIdx,templete10);
		
		List<int> templete11 = new List<int>();
		posIdx = 11;
		templete11.Add(7);templete11.Add(10);templete11.Add(15);
		_tileAllow.Add(posIdx,templete11);
		
		List<int> templete12 = new List<int>();
		posIdx = 12;
		templete12.Add(8);templete12.Add(13);
		_tileAllow.Add(posIdx,templete12);
		
		List<int> templete13 = new List<int>();
		posIdx = 13;
		templete13.Add(9);templete13.Add(12);templete13.Add(14);
		_tileAllow.Add(posIdx,templete13);
		
		List<int> templete14 = new List<int>();
		posIdx = 14;
		templete14.Add(10);templete14.Add(13);templete14.Add(15);
		_tileAllow.Add(posIdx,templete14);
		
		List<int> templete15 = new List<int>();
		posIdx = 15;
		templete15.Add(11);templete15.Add(14);
		_tileAllow.Add(posIdx,templete15);
	}
	
	/** シーンで使用する２Dオブジェクト作成 **/
	public void InitDisp (int sceneId){
        
    }
	
	/** タイルの移動条件がクリアしているかチェック **/
	private bool JudgeCanTileMove(int posIdx){
		bool result = false;
		
		// The indexer throws for a position outside 0–15.
		List<int> arrAllow = _tileAllow[posIdx];
		
		foreach(int pos in arrAllow){
			// Example: with the hole at 15, tapping 11 finds 15 in {7, 10, 15} and allows the
			// move, while tapping 10 does not.
			if(holeIdx == pos){
				result = true;
				break;
			}
		}
		
		Debug.Log("tap pos idx:" + posIdx + " result :" + result);
		return result;
	}
	
	/** パズルが完成かどうかチェック **/
	private bool JudgeComplete(){
		bool isComplete = true;
		foreach (Transform child in _btnGroup.transform){
			int idx = child.gameObject.GetComponent<SlidePuzzleBtnView>().posIdx;
			// Tile n is in place when its slot equals _currectValue[n - 1], and a single misplaced
			// tile stops the scan.
			if(idx != _currectValue[child.gameObject.GetComponent<SlidePuzzleBtnView>().puzzleId - 1]){
				isComplete = false;
				break;
			}
		}

		Debug.Log ("complete result:" + isComplete);
		return isComplete;
	}

	
	public void ClearPuzzle(){
		_animScript.Play ("AnimScene2dPopupStart",0,0.0f);
		_closeButton.SetActive (false);
		_clearBtn.SetActive (false);
		foreach (Transform child in _btnGroup.transform) {
			// Snaps tile n to slot n - 1 wherever it was and disables its button, so the finished
			// board can no longer change.
			int idx = child.gameObject.GetComponent<SlidePuzzleBtnView>().puzzleId - 1;
			Vector2 pos = _posMap [idx];
			child.gameObject.transform.localPosition = pos;
			child.gameObject.GetComponent<Button>().enabled = false;
		}
		//次へ音：しーん
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("day1_4");
		_mmc.UpdateStoryProgress (Define.PROGRESS_SIXTH_CLEAR_PUZZLE);
		this.SuccessPuzzle ();
	}
	
	/** タイルの移動終了時 **/
	public void FinishBtnMove(GameObject obj){
		if (!this.JudgeComplete ()) {
			return;
		}
		Debug.Log ("puzzle complete");
		// The achievement is submitted here, on a board solved by moving tiles; ClearPuzzle itself
		// does not submit it.
		AchieveManageController.GetInstance ().SubmitAchievement (13);
		this.ClearPuzzle ();
	}
	
	/** タイルがタップされた時 **/
	public void PressPuzzleBtn(int puzId,int posIdx,GameObject obj){
		
		bool canMove = this.JudgeCanTileMove (posIdx);
		
		if (!canMove) {
			return;
		}
		
		// The tile takes the hole's slot and the hole takes the tile's old slot; e.g. with the
		// hole at 15, tapping 14 leaves the tile at 15 and the hole at 14.
		int btnPos = holeIdx;
		
		Vector2 btnNewPos = _posMap[btnPos];
		
		obj.GetComponent<SlidePuzzleBtnView> ().MoveBtn (btnNewPos);
		
		// The slot number is updated right after MoveBtn is called.
		obj.GetComponent<SlidePuzzleBtnView> ().posIdx = btnPos;
		
		//BGMでガチャガチャ音
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("day1_3");
		holeIdx = posIdx;
		
	}
	
	/** 完成ボタンタップ **/
	public void PressClearBtn(){
		GameObject gobj = _mmc.GetPopupFactory().CreatePopupSlidePuzzleConfirm();

		gobj.transform.SetParent (_mmc.canvasMainPopup.transform, false);

		gobj.transform.localPosition = new Vector3 (0, 0, 0);

		// Passes this view's GameObject to the confirm popup.
		gobj.GetComponent<PopupSlidePuzzleConfirmView> ().InitDisp(base.gameObject);
	}

	/** イベント進行コントロール **/
	public void NextEvent(){
		_nowOrder++;
		
		Debug.Log("Next Event :" + _nowOrder);

		this.SuccessPuzzle ();
	}
	
	public void SuccessPuzzle(){
		
		List<EventList> eList = ExcelDataController.GetInstance().GetEventListByEventId(303, 3);
		
		// Ends once _nowOrder is one past the last row.
		if (eList.Count == _nowOrder - 1) {
			FinishThisEvent ();
			return;
		}
		
		EventList eveData = eList [_nowOrder - 1];
		
		Debug.Log("eveData action:" + eveData.action);
		
		// 会話終わったら次へ
		if (eveData.action.Equals("text_next"))
		{
			_mmc.umView.DispBlockLayer();
			_mmc.umView.DispMsgDialog(eveData.msg,"2D",NextEvent);
		}
		// 会話続く
		else if (eveData.action.Equals("text"))
		{
			
		}
		// アーカイブの取得
		else if (eveData.action.Equals("get_archive"))
		{
			
		}
		// アイテムの取得
		else if (eveData.action.Equals("get_item"))
		{
		} else if (eveData.action.Equals("chg_object"))
		{
			// Builds the object named by the row's msg and places it at room object 320's position
			// for the current day, then attaches the remote-control item at a fixed local offset.
			GameObject chgObj = _mmc.GetRoomObjFactory().CreateRoomObject(eveData.msg);
			RoomObjectInfo roomObj = ExcelDataController.GetInstance().GetRoomObjectById(320, PlayerDataController.GetInstance().daysData);
			// The world position kept here is overridden by the localPosition set on the next
			// line.
			chgObj.transform.SetParent(_mmc.roomObjList[eveData.roomId].transform, true);
			chgObj.transform.localPosition = roomObj.pos;
			GameObject itemObj = _mmc.GetItemFactory().CreateItemObject(Define.ITEM_REMOTE_CTL);
			itemObj.transform.SetParent(chgObj.transform, true);
			itemObj.transform.localPosition = new Vector3(-0.029f, -0.066f, 0.407f);
			ItemInfo iInfo = ExcelDataController.GetInstance().GetItemByItemId(Define.ITEM_REMOTE_CTL);
			itemObj.GetComponent<ItemObjectView>().itemInfo = iInfo;
			// Advances immediately without a dialog, so consecutive object rows run back to back
			// in one call chain.
			NextEvent();
		} else if (eveData.action.Equals("del_object"))
		{
			// Hides this scene's room object rather than destroying it, then advances.
			_mmc.roomObjList[eveData.roomId].transform.FindChild("RoomObject_303").gameObject.SetActive(false);
			NextEvent();
		}
	}
	
	public void FinishThisEvent()
	{
		_mmc.umView.DestroyBlockLayer();
		_mmc.umView.dispFinishMethod = null;
		
		_animScript.SetBool("isClosed",true);
	}
}
