/*
 * Pickup for an inventory item that pulses each material between its colour and seven times that
 * colour. A touch opens a get-item popup filled with the item's data looked up by id; when that
 * popup finishes, the bag item starts terror event 105 with this object passed along, and the
 * object is then destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemObjectView : BaseObjectView
{
		public ExcelGameData.ItemInfo itemInfo;
		private float _flickTime;
		private List<Color> _preColor = new List<Color>();
		private List<Color> _color = new List<Color>();

		public ItemObjectView ()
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
						// The timer runs at 1.5 times real time and PingPong repeats every 2 timer
						// units, so one dim-bright-dim cycle lasts about 1.33 seconds.
						_color [i] = Color.Lerp (_preColor [i], _preColor [i] * 7f, Mathf.PingPong (_flickTime, 1)); 
						gameObject.GetComponent<Renderer>().materials[i].color = _color[i];
				}
		}

		public void TouchThisObject ()
		{
				Debug.Log (name);

				GameObject popup = _mmc.GetPopupFactory().CreatePopupGetItem ();
				popup.transform.SetParent (_mmc.canvasMainPopup.transform, false);
				popup.transform.localPosition = new Vector3 (0f, 0f, 0f);
				ExcelGameData.ItemInfo info=ExcelDataController.GetInstance().GetItemByItemId(itemInfo.itemId);
				popup.GetComponent<PopupGetItemView> ().InitDisp (info,new PopupMenuBaseView.EventFinishedCallBack (EventFinishCallBack));

		}

		public void DestroyThis(){
				Destroy (gameObject);
		}

		public void EventFinishCallBack () {
				if (Define.ITEM_BAG == itemInfo.itemId) {
						// Destroy waits until the end of the frame, so the event receives this
						// object while it still exists.
						_mmc.emc.StartTerrorEvent (105, this.gameObject);
				}
				DestroyThis();
		}
}
