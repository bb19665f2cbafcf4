/*
 * Toy-box order puzzle: each button can be pressed once, and its number is appended to
 * _choiceValue. When every button in _btnGroup has been pressed, the order is checked against
 * _currectValue. A match runs the rows of event 102 variant 3, which grant the bar item; a miss
 * resets the buttons after one second, and the third miss may start terror event 110.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class Scene2DMode103View : Scene2DModeView {

	[SerializeField]
	List<int> _choiceValue = new List<int>();

	[SerializeField]
	List<int> _currectValue = new List<int>();

	[SerializeField]
	GameObject _btnGroup;

	[SerializeField]
	int _missCount;

	Sprite[] _thisSceneSprites;

	/// <summary>
	/// One-based row position in the success event list.
	/// </summary>
	int _nowOrder = 1;
    
	protected override void Awake() {
        base.Awake();
		_thisSceneSprites = Resources.LoadAll<Sprite>("Atlas/EventEntranceToyAtlas_1");
    }

	protected override void Start ()
	{
		base.Start ();
		ResetPressBtn ();
	}
	
	public void InitDisp(int sceneId){
		
	}

	/// <summary>
	/// Re-enables every button and restores its unpressed sprite toy_box_buttonN_1, with N counted
	/// from 1 in child order, then shows the close button and clears the recorded order.
	/// </summary>
	void ResetPressBtn(){
		_closeButton.SetActive (true);
		int ord = 1;
		foreach (Transform child in _btnGroup.transform) {
			child.GetComponent<Button>().enabled = true;
			child.GetComponent<Image>().sprite = Array.Find<Sprite>(_thisSceneSprites, sprite => sprite.name.Equals("toy_box_button" + ord.ToString() + "_1"));
			ord++;
		}
		_choiceValue.Clear ();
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

	public void PressChoiceBtn(GameObject obj){
		// The button's name must be its number; the pressed sprite is toy_box_buttonN_2.
		int selNo = int.Parse(obj.name);
		obj.GetComponent<Image> ().sprite = Array.Find<Sprite>(_thisSceneSprites, sprite => sprite.name.Equals("toy_box_button" + selNo.ToString() + "_2"));
		obj.GetComponent<Button> ().enabled = false;
		_choiceValue.Add (selNo);
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("day1_3", 0);
		// The close button is hidden while the result plays out, and ResetPressBtn shows it again
		// after a miss.
		if (_btnGroup.transform.childCount == _choiceValue.Count) {
			Debug.Log ("press 4 count");
			_closeButton.SetActive (false);
			if (JudgeChoiceAnswer ()) {
				Debug.Log ("success");
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("day1_4", 0);
				SuccessToysPuzzle ();
			}
			else {
				Debug.Log ("failed");
				// Invoke calls InvokeChoiceFailed by name after one second, so renaming that
				// method stops the retry.
				Invoke ("InvokeChoiceFailed", 1);
			}
		}
	}

	public void InvokeChoiceFailed(){
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("day1_3", 0);
        _missCount++;
        int tid = 110; 
        // The check uses ==, so only the third miss can start terror 110, and only if it hasn't
        // been recorded yet.
        if (_missCount == 3 && !PlayerDataController.GetInstance().GetTerrorEffectData(tid))
        {
            _mmc.emc.StartTerrorEvent(tid);
        }
        ResetPressBtn();
    }

	public void NextEvent(){
		
		_nowOrder++;
		Debug.Log("Next Event :" + _nowOrder);
		SuccessToysPuzzle();
	}

	/// <summary>
	/// Runs the row at _nowOrder. text_next and get_item rows move on through NextEvent when their
	/// dialog or popup closes, and once _nowOrder passes the last row the view closes. A text row
	/// does nothing, so the chain stops there.
	/// </summary>
	public void SuccessToysPuzzle(){
		List<ExcelGameData.EventList> evenlists = ExcelDataController.GetInstance().GetEventListByEventId(102, 3);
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
		else if (eveData.action.Equals("get_item"))
		{
			GameObject getItemObj = _mmc.GetPopupFactory().CreatePopupGetItem();
			getItemObj.transform.SetParent(_mmc.canvasMainPopup.transform, false);
			getItemObj.transform.localPosition = new Vector3(0, 0, 0);
			ExcelGameData.ItemInfo itemInfo = ExcelDataController.GetInstance ().GetItemByItemId (Define.ITEM_BAR);
			getItemObj.GetComponent<PopupGetItemView> ().InitDisp (itemInfo, NextEvent);
			// Story progress is raised to PROGRESS_SECOND_GET_BAR as soon as the popup is created,
			// before it is closed.
			_mmc.UpdateStoryProgress(Define.PROGRESS_SECOND_GET_BAR);
		}
    }

	public void FinishThisEvent(){
		_mmc.umView.DestroyBlockLayer();
        _mmc.umView.dispFinishMethod = null;
		_animScript.SetBool("isClosed", true);
	}
}
