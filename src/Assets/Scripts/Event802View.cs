/*
 * Runs event 802, whose step list depends on whether the player already holds the second diary
 * file and whether the cutter is equipped. Start picks the list and dispatches the first step.
 * text_next steps show a blocking dialog that calls NextEvent when finished, while other actions
 * take effect at once. The component removes itself once the last step is dispatched.
 */
using UnityEngine;

public class Event802View :BaseEventView {

	private Animator _anim;

	// Use this for initialization
	protected  override void Start () {
		base.Start();
		_eveId = 802;
		_eveList = ExcelDataController.GetInstance().GetEventListByEventId(_eveId,CheckEventType());
		StartEvent();
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update ();
	}

	private int CheckEventType()
	{
		int eType = 0;
		// Without the diary the result is 2 when the cutter is equipped and 1 otherwise; with the
		// diary it is 3. The null check guards the itemId read on the equipped item.
		if (PlayerDataController.GetInstance().GetHasFile(Define.FILE_DIARY_2) == null)
		{
		
			if (PlayerDataController.GetInstance().GetEquipHasItem() != null && PlayerDataController.GetInstance().GetEquipHasItem().itemId == Define.ITEM_CUTTER)
			{
				eType = 2;
			}
			else
			{
				eType = 1;
			}
		}
		else
		{
		
			eType = 3;
		}

		return eType;
	}


	public override void InitDisp()
	{
		base.InitDisp();
	}

	public void StartEvent()
	{
		// An order one past the list length means every step has run, so the script is removed.
		if (_eveList.Count == (_nowOrder-1))
		{
			DestroyThisScript();
			return;
		}
		ExcelGameData.EventList eData = _eveList[_nowOrder -1];
		Debug.Log("eveData action:" + eData.action);

		PlaySoundAndVib(eData);
		
		if (eData.action.Equals("get_archive")){
			// Builds the file-received popup under the main popup canvas, centred, and fills it
			// with the diary file info.
			GameObject popup =  _mmc.GetPopupFactory().CreatePopupGetFile();
			popup.transform.SetParent(_mmc.canvasMainPopup.transform, false);
			popup.transform.localPosition = new Vector3(0,0,0);
			ExcelGameData.FileInfo fInfo = ExcelDataController.GetInstance().GetFileByFileId(Define.FILE_DIARY_2);
			popup.GetComponent<PopupGetFileView>().InitDisp(fInfo, null);
		}else if (eData.action.Equals("text")){
			_mmc.umView.DispMsgDialog(eData.msg,"3D");
		}else if (eData.action.Equals("text_next")){
			_umView.DispBlockLayer();
			_mmc.umView.DispMsgDialog(eData.msg,"3D",NextEvent);
		}
		if((_eveList.Count == _nowOrder)){
			DestroyThisScript();
		}	
	}
	
	public void NextEvent()
	{
		_nowOrder++;
		Debug.Log("Next Event :" + _nowOrder);
		StartEvent();
	}

	public void DestroyThisScript()
	{
		Debug.Log("destroy this event script");
		Destroy(this.gameObject.GetComponent(System.Type.GetType("Event" + _eveId.ToString() + "View")));
		_umView.dispFinishMethod = null;
		_umView.DestroyBlockLayer();
	}
}
