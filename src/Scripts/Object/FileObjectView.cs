/*
 * Pickup for a document file that pulses each material between its own colour and seven times that
 * colour. Touching it opens a get-file popup for the file's data; when the popup reports it is
 * done, EventFinishCallBack may start a terror event and then destroys the object. Touches on the
 * couple photo are ignored until door 81 is unlocked.
 */
using UnityEngine;
using System.Collections.Generic;

public class FileObjectView : BaseObjectView
{
		public ExcelGameData.FileInfo fileInfo;
		private float _flickTime;
		private List<Color> _preColor = new List<Color>();
		private List<Color> _color = new List<Color>();

		public FileObjectView ()
		{
		}

		protected override void Start ()
		{
				base.Start ();
				touchMethod = new TouchCallback (TouchThisObject);
				Material[] mats = gameObject.GetComponent<Renderer> ().materials; 
				foreach (Material mat in mats) {
						_preColor.Add (mat.color);
						_color.Add (mat.color);
				}
				_flickTime = 0;
		}

		protected override void Update ()
		{
				base.Update ();
				_flickTime += Time.deltaTime*1.5f;
				for (int i = 0; i < _preColor.Count; i++) {
						_color [i] = Color.Lerp (_preColor [i], _preColor [i] * 7f, Mathf.PingPong (_flickTime, 1)); 
						gameObject.GetComponent<Renderer>().materials[i].color = _color[i];
				}
		}

		public void TouchThisObject ()
		{
				Debug.Log (name);

				if(Define.FILE_COUPLE_PHOTO==fileInfo.fileId && false==PlayerDataController.GetInstance().GetUnlockDoorData(81)){
						return;	
				}
				GameObject popup = _mmc.GetPopupFactory().CreatePopupGetFile ();
				popup.transform.SetParent (_mmc.canvasMainPopup.transform, false);
				popup.transform.localPosition = new Vector3 (0f, 0f, 0f);
				// The popup gets the file data looked up again by id rather than the serialized
				// fileInfo itself.
				ExcelGameData.FileInfo info=ExcelDataController.GetInstance().GetFileByFileId(fileInfo.fileId);
				popup.GetComponent<PopupGetFileView> ().InitDisp (info,new PopupMenuBaseView.EventFinishedCallBack (EventFinishCallBack));
		}

		public void DestroyThis(){
				Destroy (gameObject);
		}

		public void EventFinishCallBack () {
				// Only the first diary starts a follow-up event, 104; every file object is
				// destroyed once its popup closes.
				if(Define.FILE_FAMILY_PHOTO==fileInfo.fileId){
				}else if(Define.FILE_DIARY_1==fileInfo.fileId){
						_mmc.emc.StartTerrorEvent (104);
				}
				DestroyThis();
		}
}
