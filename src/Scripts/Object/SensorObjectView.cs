/*
 * Trigger that starts a terror event when the player walks in. A sensor tagged TutorialSensor
 * instead shows the menu tutorial while its tutorial data is unset. Otherwise
 * CheckEnableTerrorEvent gates some event ids on story progress or on owning a file, and the
 * event's first step decides: at 100 percent it fires only while the effect data is unset, below
 * that it fires by chance on each entry.
 */
using UnityEngine;

public class SensorObjectView : BaseObjectView
{
		[SerializeField]
		public int terrorId;

		public SensorObjectView ()
		{
		}

		protected override void Start ()
		{
				base.Start ();
		}

		protected override void Update ()
		{
				base.Update ();
		}

		public void DestroyThis () {
				Destroy (gameObject);
		}

		private bool CheckEnableTerrorEvent(){
				bool result = true;
				// Ids not listed in this chain stay enabled.
				if (terrorId == 501 || terrorId == 502) {
						if (Define.PROGRESS_SECOND_GET_CASSETTE > PlayerDataController.GetInstance ().storyProgress) {
								result = false;
						}
				}else if(802==terrorId){
						if (Define.PROGRESS_FIRST_GET_CHILD_KEY > PlayerDataController.GetInstance ().storyProgress) {
								result = false;
						}
				}else if(803==terrorId){
						if (Define.PROGRESS_FIRST_OPENED_DRAWER > PlayerDataController.GetInstance ().storyProgress) {
								result = false;
						}
				}else if(805==terrorId){
						if (Define.PROGRESS_FIRST_OPENED_DRAWER > PlayerDataController.GetInstance ().storyProgress) {
								result = false;
						}
				}else if (808==terrorId) {
						if (Define.PROGRESS_FOURTH_USE_BAR > PlayerDataController.GetInstance ().storyProgress) {
								result = false;
						}
				} else if (809 == terrorId) {
						if (false == PlayerDataController.GetInstance ().CheckHasFile (Define.FILE_NEWSPAPER)) {
								result = false;
						}
				} else if (810 == terrorId) {
						if (false == PlayerDataController.GetInstance ().CheckHasFile (Define.FILE_DOLLS_NOTE)) {
								result = false;
						}
				}
				return result;
		}

		protected override void OnTriggerEnter(Collider col) {
				base.OnTriggerEnter (col);
				if (gameObject.tag.Equals ("TutorialSensor")) {
						if(false==PlayerDataController.GetInstance().GetTutorialData(Define.TYPE_TUTORIAL_MENU)){
								_mmc.umView.DispTutorialPopup(Define.TYPE_TUTORIAL_MENU);
						}
						return;
				}
				if (false == CheckEnableTerrorEvent ()) {
						return;
				}
				Debug.Log ("Player Enter terror event:" + terrorId);
				// Step 1 of the event supplies the trigger chance; an id with no data is ignored.
				ExcelGameData.TerrorEventList inf=ExcelDataController.GetInstance().GetTerrorEventByEventId(terrorId,1);
				if(null==inf){
						return;
				}
				Debug.Log("terror percent :"+inf.percent+ " effect :"+PlayerDataController.GetInstance().GetTerrorEffectData(terrorId));
				if(100==inf.percent){
						if(false==PlayerDataController.GetInstance ().GetTerrorEffectData (terrorId)){
								_mmc.emc.StartTerrorEvent (terrorId, this.gameObject);
						}
				}else{
						// Range(1, 101) on ints gives 1 to 100 inclusive, so percent 30 fires on
						// rolls 1 to 30, a 30 percent chance, and percent 0 never fires.
						int rand=Random.Range(1,101);
						if(inf.percent>=rand){
								_mmc.emc.StartTerrorEvent (terrorId, this.gameObject);
						}
				}
		}
}
