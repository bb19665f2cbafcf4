/*
 * Four-line toggle puzzle. Each toggle that turns on records its choice for its line, and once all
 * four choices match 1, 3, 2, 1 a dialog opens. The dialog's callback closes the view, raises
 * story progress to PROGRESS_FIRST_OPENED_DRAWER and starts terror event 101.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Scene2DMode102View : Scene2DModeView {

	[SerializeField]
	List<int> _choiceValue = new List<int>();

	[SerializeField]
	List<int> _currectValue = new List<int>();

	public Scene2DMode102View(){
		_choiceValue = new List<int>();
		_currectValue = new List<int> ();
		_currectValue.Add (1);
		_currectValue.Add (3);
		_currectValue.Add (2);
		_currectValue.Add (1);
    }
    
	protected override void Awake() {
        base.Awake();
    }

	protected override void Start ()
	{
		base.Start ();
		// Four zeros leave every line unanswered, so the answer can't match until each line is
		// set.
		for (int cnt = 0; cnt < 4; cnt++) {
			_choiceValue.Add (0);
		}
	}
	
	public void InitDisp(int sceneId){
		
	}

	private void SetChoiceNo(int li, int cho){
		_choiceValue [li - 1] = cho;
	}

	/// <summary>
	/// Compares positions in order and stops at the first mismatch; _currectValue must be at least
	/// as long as _choiceValue.
	/// </summary>
	private bool JudgeChoiceAnswer(){
		int idxCnt = 0;
		foreach (int a in _choiceValue){
			Debug.Log("->" + a);
			if(a != _currectValue[idxCnt]){
				return false;
			}
			idxCnt++;
		}
		
		return true;
	}
	
	public void ChangedToggleValue(GameObject obj){
		if (obj.GetComponent<Toggle> ().isOn) {
			int choiceNo = int.Parse(obj.name.Substring(6));
			int line = int.Parse(obj.transform.parent.gameObject.name.Substring(5));
			Debug.Log("line no: " + line + " choice no :" + choiceNo);
			SetChoiceNo(line, choiceNo);
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("day1_3", 0);
			if (JudgeChoiceAnswer ()) {
				_mmc.umView.DispBlockLayer();
                _mmc.umView.DispMsgDialog("キャビネットが開いたようだ", "2D", FinishThisEvent);
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("day1_4", 0);
			}
		}
	}

	public void FinishThisEvent(){
        _mmc.umView.DestroyBlockLayer();
        _mmc.umView.dispFinishMethod = null;
		_animScript.SetBool ("isClosed", true);
		_mmc.UpdateStoryProgress (Define.PROGRESS_FIRST_OPENED_DRAWER);
		_mmc.emc.StartTerrorEvent(101);
	}

	/// <summary>
	/// Closes without the fade animation by destroying the object at once.
	/// </summary>
	public override void ClickCloseButton()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("common_27", 0);
        Destroy(gameObject);
    }
    
	public void ClickTest(){
		Debug.Log ("Click touch");
	}
}
