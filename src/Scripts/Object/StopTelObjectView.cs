/*
 * Object that drains player power every two seconds until touched or until its count runs out.
 * Each tick plays a sound and passes power minus the damage of event 5's first step to
 * SubDispPower; at zero power the game-over scene is created. A touch calls SetResultReachData(16)
 * first; leaving stops the sound and the coroutine and hands the object to TouchEvent 18.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StopTelObjectView : BaseObjectView
{
		[SerializeField]
		private float _aliveCount=8;
		[SerializeField]
		private ExcelGameData.TerrorEventList _terrorData;
		public StopTelObjectView ()
		{
		}

		protected override void Start ()
		{
				base.Start ();
				touchMethod = new TouchCallback (TouchThisObject);
				_terrorData = ExcelDataController.GetInstance().GetTerrorEventByEventId(5,1);
				StartCoroutine ("CoroutineReducePower",2f);
		}

		protected override void Update ()
		{
				base.Update ();
		}

		public void TouchThisObject ()
		{
				Debug.Log (name);
				PlayerDataController.GetInstance().SetResultReachData(16);
				DestroyThis();
		}

		public void DestroyThis(){
				SingletonMonoBehaviour<AudioManager>.Instance.StopSE();
			
				StopCoroutine("CoroutineReducePower");
				int tId=18;
			_mmc.emc.TouchEvent(tId,gameObject);
		}

		private IEnumerator CoroutineReducePower (float t){
				while (true) {
						yield return new WaitForSeconds (t);
						_aliveCount--;
					SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("day7_1");
						_mmc.umView.SubDispPower(PlayerDataController.GetInstance().power-_terrorData.damege);
						if(0f>=PlayerDataController.GetInstance().power){
								StopCoroutine("CoroutineReducePower");
								_mmc.CreateSceneGameOver();
						}
						else if(0f>=_aliveCount){
								DestroyThis();
						}
				}
		}
}
