/*
 * Room 101 2D view. When shown on day 6 it may start terror event 109, and closing it ends the
 * view's event state and may start terror event 107 when the camera is owned.
 */
using UnityEngine;

public class Scene2DMode101View : Scene2DModeView {

	protected override void Awake() {
        base.Awake();
    }

	protected override void Start ()
	{
		base.Start ();
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("common_2", 0);
        int eveId = 109;
		if (PlayerDataController.GetInstance().daysData == 6 && !PlayerDataController.GetInstance().GetTerrorEffectData(eveId)) {
			ExcelGameData.TerrorEventList tinfo = ExcelDataController.GetInstance ().GetTerrorEventByEventId (eveId, 1);
			// Range(1, 101) gives 1 to 100, so a row percent of 30 triggers on rolls 1 to 30, a
			// 30% chance.
			int rand = UnityEngine.Random.Range (1, 101);
			if(tinfo.percent >= rand){
                _mmc.emc.StartTerrorEvent(eveId); 
			}
		}
	}

	public void InitDisp(int sceneId){
		
	}

    public void FinishThisEvent() {
        _mmc.umView.DestroyBlockLayer();
        _mmc.umView.dispFinishMethod = null;
        _animScript.SetBool ("isClosed", true);
		// Terror 107 needs the camera item and fires only once; it is handed the scene object
		// named goto_2d_kids_room_oshiire.
		if (PlayerDataController.GetInstance().CheckHasItem(Define.ITEM_CAMERA) && !PlayerDataController.GetInstance().GetTerrorEffectData(107)) {
            _mmc.emc.StartTerrorEvent(107, GameObject.Find("goto_2d_kids_room_oshiire").gameObject);
		}
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("day1_2", 0);
    }

	public override void ClickCloseButton()
	{
		base.ClickCloseButton();
        FinishThisEvent();
    }
}
