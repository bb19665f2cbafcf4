/*
 * Hiragana dial puzzle for event 105: each button steps its dial through the values 1 to 6 and
 * shows the matching sprite. Without the toilet photo item the dials are disabled and a hint from
 * variant 4 is shown. A match with _currectValue disables the dials and runs the variant 3 rows,
 * which hand out the old-books file; a match with _achieveValue submits achievement 18. A
 * one-second coroutine starts terror event 108 after about four seconds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class Scene2DMode104View : Scene2DModeView {

	[SerializeField]
	List<int> _choiceValue = new List<int>();
	
	[SerializeField]
	List<int> _currectValue = new List<int>();
	
	[SerializeField]
	List<int> _achieveValue = new List<int>();

	[SerializeField]
	int _eId = 105;

	[SerializeField]
	GameObject _btnGroup;

	[SerializeField]
	GameObject _dispGroup;

	Sprite[] _thisSceneSprites;

	[SerializeField]
	int _nowOrder;

	[SerializeField]
	int _timeGoesBy;
	protected override void Awake() {
        base.Awake();
		_thisSceneSprites = Resources.LoadAll<Sprite>("Atlas/EventKidsRoomAtlas_1");
		// _nowOrder is 1-based; setting it here makes SuccessPuzzle start at the first row.
		_nowOrder = 1;
    }

	protected override void Start ()
	{
		base.Start ();
		InitDisp ();
	}
	public void InitDisp(){
		if (!PlayerDataController.GetInstance ().CheckHasItem (Define.ITEM_TOILET_PHOTO)) {
			foreach (Transform child in _btnGroup.transform) {
				child.gameObject.GetComponent<Button> ().enabled = false;
			}
			// Only the first row of variant 4 is shown, so that list must not be empty.
			List<ExcelGameData.EventList> evenlists = ExcelDataController.GetInstance().GetEventListByEventId(_eId, 4);
			_mmc.umView.DispMsgDialog(evenlists[0].msg, "2D");
		}
		// The timer starts even when the dials are disabled, so it runs either way.
		StartCoroutine ("CoroutineTimeGoesBy", 1f);
	}

	private bool JudgeChoiceAnswer(){
		int idxCnt = 0;
		foreach (int a in _choiceValue){
			if(a != _currectValue[idxCnt]){
				return false;
			}
			idxCnt++;
		}
		return true;
	}

	private bool JudgeChoiceAchieve(){
		int idxCnt = 0;
		foreach (int a in _choiceValue){
			if(a != _achieveValue[idxCnt]){
				return false;
			}
			idxCnt++;
		}
		return true;
	}
	
	public void PressChoiceBtn(GameObject obj){
		int idxNo = int.Parse(obj.name);
		// The button's name is its 1-based dial number. _choiceValue needs an entry for each dial,
		// taken from the serialized list because nothing here fills it.
		int nowNo = _choiceValue [idxNo-1];
		
		// Values cycle from 1 to 6: 5 becomes 6, and 6, or any value above 5, becomes 1.
		if (5 < nowNo) {
			nowNo = 1;
		}else{
			nowNo++;
		}
		GameObject dispObj = _dispGroup.transform.FindChild (idxNo.ToString ()).gameObject;
		// Sprite names follow kids_room_hira_<dial>_<value>; for example, dial 2 at value 3 uses
		// kids_room_hira_2_3.
		dispObj.GetComponent<Image> ().sprite = Array.Find<Sprite>(_thisSceneSprites, sprite => sprite.name.Equals("kids_room_hira_" + idxNo.ToString() +"_" + nowNo.ToString()));
		_choiceValue[idxNo-1] = nowNo;
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("day1_3", 0);
		// Checked on every press, so the achievement is submitted again each time the dials land
		// on _achieveValue.
		if (JudgeChoiceAchieve()) {
			Debug.Log("nemutai");
			AchieveManageController.GetInstance().SubmitAchievement(18);
		}
		if (JudgeChoiceAnswer ()) {
			_closeButton.SetActive (false);
			Debug.Log ("success");
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("day1_4", 0);
			foreach (Transform child in _btnGroup.transform) {
				child.gameObject.GetComponent<Button> ().enabled = false;
			}
			SuccessPuzzle ();
		}
	}

	public void NextEvent(){
		
		_nowOrder++;
		Debug.Log("Next Event :" + _nowOrder);
		SuccessPuzzle();
	}

	public void SuccessPuzzle(){
		List<ExcelGameData.EventList> evenlists = ExcelDataController.GetInstance().GetEventListByEventId(_eId, 3);
		if (evenlists.Count == _nowOrder-1)
		{
			FinishThisEvent();
			return;
		}
		ExcelGameData.EventList eveData = evenlists[_nowOrder-1];
		Debug.Log("eveData action:" + eveData.action);

        PlaySoundAndVibEvent(eveData);


        if (eveData.action.Equals("text_next"))
		{
			_mmc.umView.DispBlockLayer();
	        _mmc.umView.DispMsgDialog(eveData.msg, "2D", NextEvent);
		}
		else if (eveData.action.Equals("text"))
		{
		}
		else if (eveData.action.Equals("get_archive"))
		{
			GameObject getFileObj = _mmc.GetPopupFactory().CreatePopupGetFile();
			getFileObj.transform.SetParent(_mmc.canvasMainPopup.transform, false);
			getFileObj.transform.localPosition = new Vector3(0, 0, 0);
			// The file handed out is always FILE_OLD_BOOKS; the row's msg isn't used here.
			ExcelGameData.FileInfo fileInfo = ExcelDataController.GetInstance().GetFileByFileId(Define.FILE_OLD_BOOKS);
			getFileObj.GetComponent<PopupGetFileView>().InitDisp(fileInfo, NextEvent);
		}
		else if (eveData.action.Equals("get_item"))
		{
			
		}
	}

	public void FinishThisEvent(){
		_mmc.umView.DestroyBlockLayer();
        _mmc.umView.dispFinishMethod = null;
		_animScript.SetBool ("isClosed", true);
	}

	/// <summary>
	/// Ticks every t seconds. On the fourth tick (_timeGoesBy 4) the loop stops itself and starts
	/// terror 108 if it hasn't been recorded; if it has, the loop keeps counting for as long as the
	/// coroutine runs.
	/// </summary>
	IEnumerator CoroutineTimeGoesBy (float t){
		while (true){
			yield return new WaitForSeconds(t);
			_timeGoesBy++;
			if(3 < _timeGoesBy && !PlayerDataController.GetInstance().GetTerrorEffectData(108)){
				StopCoroutine("CoroutineTimeGoesBy");
                _mmc.emc.StartTerrorEvent(108);
			}
		}
	}	
}
