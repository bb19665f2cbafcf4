/*
 * Ghost-face terror effect. InitDisp stores the event, updates the power slider and shows the face
 * sprite named "face_" plus the event parameter in lower case. It then takes the event's damage
 * from power at once and opens game over if power is zero or below. After 1500 ms, DestroyThis
 * restores the UI canvas, plays common_17, refreshes the main power display, advances the terror
 * event and destroys the object. OnDestroy then forces the camera to end and resets the terror
 * event while a SceneTitle object exists.
 */
using UnityEngine;
using UnityEngine.UI;
using ExcelGameData;
using System;
using UniRx;

public class SceneTerrorFaceFadeView : MonoBehaviour
{
		public Sprite[] ghostSprites;
		[SerializeField]
		private TerrorEventList _terrorData;
		[SerializeField]
		private MainManageController	_mmc;
		[SerializeField]
		private UIManageView			_umView;
		[SerializeField]
		private GameObject		_terrorFace;
		[SerializeField]
		private GameObject		_powerSlider;
		[SerializeField]
		private	bool			_isStart;

		void Awake ()
        {
        }

        void Start()
        {
        }

		//対象のゴースト画像を含むアトラスを選択
		private void	ChoiceAtlas()
		{
				ghostSprites = Resources.LoadAll<Sprite>("Atlas/GhostFaceAtlas_1");
				if	(null!=Array.Find<Sprite>(ghostSprites, sprite => sprite.name.Equals("face_" + _terrorData.parameter.ToLower())))	return;

				ghostSprites = Resources.LoadAll<Sprite>("Atlas/GhostFaceAtlas_2");
				if	(null!=Array.Find<Sprite>(ghostSprites, sprite => sprite.name.Equals("face_" + _terrorData.parameter.ToLower())))	return;
				
				ghostSprites = Resources.LoadAll<Sprite>("Atlas/GhostFaceAtlas_3");
				if	(null!=Array.Find<Sprite>(ghostSprites, sprite => sprite.name.Equals("face_" + _terrorData.parameter.ToLower())))	return;
		}
		//パラメータを取得し対象のゴーストフェイス画像を実体化
		private	void	InitTerrorFace()
		{
				//リソースからゴーストの画像を取得
				ChoiceAtlas();
                // ChoiceAtlas has just left the matching atlas in ghostSprites, so this lookup
                // searches only that atlas.
                _terrorFace.GetComponent<Image>().sprite = Array.Find<Sprite>(ghostSprites,sprite => sprite.name.Equals ("face_"+_terrorData.parameter.ToLower()));
				//リサイズ
				_terrorFace.GetComponent<Image>().SetNativeSize();
		}
		
		//ゴーストの初期化
        public	void InitDisp(string ghost,TerrorEventList tData)
		{ 
				//データの格納
				_terrorData = tData;
				//マネージャの実体化
				_mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
				_umView = GameObject.Find("CanvasUI").gameObject.GetComponent<UIManageView>();
				//初期表示処理
				InitDispPower();
				//画像の取得
				InitTerrorFace();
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

		void OnDestroy()
		{
				Debug.Log("face destroy");
				//切断処理、データの通信で゙シーン切り替わっている時は反応しない
				if (null != GameObject.Find("SceneTitle"))
				{
						_mmc.emc.CameraEndForce();
						_mmc.emc.ResetTerrorEvent();
				}
		}

		//削除
		public	void DestroyThis()
		{
				_mmc.canvasUI.SetActive(true);
				AudioManager.Instance.PlaySE("common_17");
				_mmc.umView.InitDispPower();
				_mmc.emc.NextTerrorEvent();
				Destroy(this.gameObject);
		}
}
