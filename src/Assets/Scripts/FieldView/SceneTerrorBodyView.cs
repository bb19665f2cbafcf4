/*
 * Body terror effect driven by InitDisp. It takes the event's damage from power at once and
 * updates the slider, opening the game over scene if power is zero or below. After 1500 ms it
 * shows the UI canvas again, refreshes the main power display, moves to the next terror event and
 * destroys itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ExcelGameData;
using UniRx;

public class SceneTerrorBodyView : MonoBehaviour
{
		[SerializeField]
		private TerrorEventList		_terrorData;
		[SerializeField]
		private MainManageController	_mmc;
		[SerializeField]
		private UIManageView			_umView;
		[SerializeField]
		private GameObject		_powerSlider;
		[SerializeField]
		private bool			_isStart;

		
		void Awake ()
        {
        }

		void Start ()
		{
		}
		
        /// <summary>
        /// The ghost argument is not read; MainManageController and CanvasUI are found by object
        /// name.
        /// </summary>
        public void InitDisp(string ghost,TerrorEventList tData)
		{ 
				//データの格納
				_terrorData = tData;
				//マネージャの実体化
				_mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
				_umView = GameObject.Find("CanvasUI").gameObject.GetComponent<UIManageView>();
				//初期表示処理
				InitDispPower();

				//演出のスタート
				ChgAttackStatus(true);
		}

		//攻撃の開始
		public void ChgAttackStatus(bool st)
		{
				//スコア減少
				PlayerDataController.GetInstance().SubPower(_terrorData.damege);
				//スコア初期化
				InitDispPower();
				//結果ボタンの実体化
				if	(0>=PlayerDataController.GetInstance().power)	_mmc.CreateSceneGameOver();
				//処理終了
				Observable.Return(this.transform.position).Delay(TimeSpan.FromMilliseconds(1500)).Subscribe(_ =>
				{
					DestroyThis();
				});
		}

		//パワー表示の初期化
		public void InitDispPower()
		{
				//値
				float	fillRate = PlayerDataController.GetInstance().power / Define.MAX_POWER;
				//スライダーのテキスト反映
				_powerSlider.GetComponent<Slider>().value = fillRate;
		}

		public	void DestroyThis()
		{
				_mmc.canvasUI.SetActive(true);
				_mmc.umView.InitDispPower();
				_mmc.emc.NextTerrorEvent();
				Destroy(this.gameObject);
		}
}
