/*
 * Ghost face that slides in from a direction and can be fought off by tapping. InitDisp enables
 * the player's FirstPersonCharacter animator and the face animator, hides the UI canvas, loads the
 * face sprite and removes the block layer one second later. Events without guard apply damage once
 * and clean up after 500 ms. Guarded events start a coroutine that deals damage every 3 s and a
 * heartbeat sound every 0.3 s, until _aliveCount runs out or enough taps reach TapGhost.
 * DestroyThis restores the UI and starts a black-screen animation, and FinishAnimCallBack destroys
 * the object.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using ExcelGameData;
using UnityEngine.EventSystems;
using UniRx;

public class SceneTerrorFaceSlideView : MonoBehaviour
{
		public Sprite[] ghostSprites;
		[SerializeField]
		private	 int	_tapCount = Define.GHOST_TAP_COUNT;
		[SerializeField]
		private	float	_aliveCount = 3;

		[SerializeField]
		private TerrorEventList _terrorData;
		[SerializeField]
		private MainManageController	_mmc;
		[SerializeField]
		private UIManageView			_umView;
		[SerializeField]
		private GameObject		_terrorFace;
		[SerializeField]
		private GameObject		_tapImage;
		[SerializeField]
		private Animator		_playerAnim;
		[SerializeField]
		private Animator		_faceAnim;
		[SerializeField]
		private GameObject		_powerSlider;
		[SerializeField]
		private	GameObject		_blackImage;
		[SerializeField]
		private	bool			_isStart;

		void Awake ()
        {
        }

        void Start()
        {
        }
		
		//ゴーストの初期化
        public void InitDisp(string ghost,TerrorEventList tData,int dire)
		{ 
				//データの格納
				_terrorData = tData;
				//マネージャの実体化
				_mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
				_umView = GameObject.Find("CanvasUI").gameObject.GetComponent<UIManageView>();
				//プレイヤーのアニメーターの取得
				Debug.Log("name:" + _mmc.player.transform.FindChild("FirstPersonCharacter").gameObject.name);
				// The player's first-person camera animator is turned on for the effect and turned
				// off again in DestroyThis and OnDestroy.
				_playerAnim = _mmc.player.transform.FindChild("FirstPersonCharacter").gameObject.GetComponent<Animator>();
				_faceAnim = _terrorFace.GetComponent<Animator>();
				_mmc.canvasUI.SetActive(false);
				_playerAnim.enabled = true;
				_faceAnim.enabled = true;
				//方角をアニメーターに送る
				_faceAnim.SetInteger("dire",dire);
				//初期表示処理
				InitDispPower();
				//画像の取得
				InitTerrorFace();
				//ブロックレイヤーの削除
				Invoke("InvokeDestroyBlockLayer",1f);
				//演出のスタート
				ChgAttackStatus(true);
				// Without guard the face ignores raycasts and the tap image is hidden, so the
				// player cannot tap it; the 500 ms clean-up ends the effect.
				if	(false==_terrorData.guard)
				{
						_terrorFace.GetComponent<Image>().raycastTarget = false;
						_tapImage.SetActive(false);
				}

				AudioManager.Instance.PlaySE("common_14");
		}

		//ブロックレイヤーの削除
		public void InvokeDestroyBlockLayer()
		{
				_mmc.umView.DestroyBlockLayer();
		}

		public void InvokeCreateTutorialGhost()
        {
            // Creates the ghost tutorial popup under the main popup canvas and passes this object
            // to it.
            GameObject tutorialPopup = _mmc.GetPopupFactory().CreatePopupTutorial(Define.TYPE_TUTORIAL_GHOST);
            tutorialPopup.transform.SetParent(_mmc.canvasMainPopup.transform, false);
            tutorialPopup.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            tutorialPopup.GetComponent<PopupTutorialGhostView>().InitDisp(Define.TYPE_TUTORIAL_GHOST,this.gameObject);
		}

		//ゴーストのアニメーション
		public void ChgAttackStatus(bool st)
		{
				// Passing false only stores the flag; neither damage nor coroutines start.
				_isStart = st;
				if	(true==_isStart)
				{
						//終了処理
						if (false == _terrorData.guard)
						{
								//スコア減少
								PlayerDataController.GetInstance().SubPower(_terrorData.damege);
								//スコア初期化
								InitDispPower();
								//結果ボタンの実体化
								if (0 >= PlayerDataController.GetInstance().power)
								{
										// The slider's parent is hidden before game over opens.
										_powerSlider.transform.parent.gameObject.SetActive(false);
                    					_mmc.CreateSceneGameOver();
								}
								//処理終了
								Observable.Return(this.transform.position).Delay(TimeSpan.FromMilliseconds(500)).Subscribe(_ =>
								{
									DestroyThis();
								});
						}
						else
						{
								// The coroutines are started by name because StopCoroutine with a
								// string only stops coroutines started with that same string.
								StartCoroutine("CoroutineReducePower", 3f);
								StartCoroutine("CoroutineHeartBeat", 0.3f);
						}
				}
		}
		//パワー表示の初期化
		public void InitDispPower()
		{
				//値
				float	fillRate = PlayerDataController.GetInstance().power / Define.MAX_POWER;
				//スライダーのテキスト反映
				_powerSlider.GetComponent<Slider>().value = fillRate;
		}
		//パラメータを取得し対象のゴーストフェイス画像を実体化
		public	void	InitTerrorFace()
		{
				//リソースからゴーストの画像を取得
				ChoiceAtlas();
                // ChoiceAtlas has left the matching atlas in ghostSprites; unlike the fade view,
                // no native resize follows.
                _terrorFace.GetComponent<Image>().sprite = Array.Find<Sprite>(ghostSprites,sprite => sprite.name.Equals ("face_"+_terrorData.parameter.ToLower()));
		}
		void OnDestroy()
		{
				Debug.Log("face destroy");
				//切断処理、データの通信で゙シーン切り替わっている時は反応しない
				if (null != GameObject.Find("SceneTitle"))
				{
						// Besides the camera reset, the player animator is disabled so the camera
						// animation does not stay on after the object is destroyed.
						_playerAnim.enabled = false;
						_mmc.emc.CameraEndForce();
						_mmc.emc.ResetTerrorEvent();
				}
																						
		}

		//削除
		public	void DestroyThis()
		{
				// The object is not destroyed here: it stays until the black image animation calls
				// FinishAnimCallBack. Callers stop CoroutineReducePower themselves before calling
				// this.
				_mmc.canvasUI.SetActive(true);
				_playerAnim.enabled = false;
				_faceAnim.enabled = false;
				_mmc.umView.InitDispPower();
				_mmc.emc.NextTerrorEvent();
				StopCoroutine("CoroutineHeartBeat");
				_blackImage.SetActive(true);
				_blackImage.GetComponent<Animator>().SetBool("start",true);
				AudioManager.Instance.PlaySE("common_17");
		}
		//アニメーションコールバック
		public	void FinishAnimCallBack(GameObject obj)
		{
				Destroy(this.gameObject);
		}
		
		//画面タッチ
		public	void TapGhost()
		{
				// On the tap that brings the count to zero, raycasts are turned off so later taps
				// miss, the damage coroutine stops and clean-up begins.
				_tapCount--;
				Debug.Log("tap count:" + _tapCount);
				if (0 >= _tapCount)
				{
						_terrorFace.GetComponent<Image>().raycastTarget = false;
						StopCoroutine("CoroutineReducePower");
						DestroyThis();
				}
		}

		//対象のゴースト画像を含むアトラスを選択
		private void ChoiceAtlas()
		{
				ghostSprites = Resources.LoadAll<Sprite>("Atlas/GhostFaceAtlas_1");
				if	(null!=Array.Find<Sprite>(ghostSprites, sprite => sprite.name.Equals("face_" + _terrorData.parameter.ToLower())))	return;

				ghostSprites = Resources.LoadAll<Sprite>("Atlas/GhostFaceAtlas_2");
				if	(null!=Array.Find<Sprite>(ghostSprites, sprite => sprite.name.Equals("face_" + _terrorData.parameter.ToLower())))	return;
				
				ghostSprites = Resources.LoadAll<Sprite>("Atlas/GhostFaceAtlas_3");
				if	(null!=Array.Find<Sprite>(ghostSprites, sprite => sprite.name.Equals("face_" + _terrorData.parameter.ToLower())))	return;
        }

		//定期的に体力へダメージを与える
		private	IEnumerator CoroutineReducePower(float t)
		{
				// A single WaitForSeconds instance is reused for every wait.
				WaitForSeconds	interval = new WaitForSeconds(t);
				while	(true)
				{
						yield return	interval;
						_aliveCount--;

						//スコア減少
						PlayerDataController.GetInstance().SubPower(_terrorData.damege);
						//スコア初期化
						InitDispPower();
						//結果ボタンの実体化
						if	(0>=PlayerDataController.GetInstance().power)
						{
								// Game over stops the damage, and the _aliveCount check below
								// still runs in this same pass.
								StopCoroutine("CoroutineReducePower");
								_powerSlider.transform.parent.gameObject.SetActive(false);
								_mmc.CreateSceneGameOver();
						}
						//指定された回数に達したらゴーストを消滅させる
						if	(0>=_aliveCount)
						{
								StopCoroutine("CoroutineReducePower");
								DestroyThis();
						}
				}
		}
		private	IEnumerator CoroutineHeartBeat(float t)
		{
				WaitForSeconds	interval = new WaitForSeconds(t);
				while	(true)
				{
						yield return	interval;
						// The heartbeat sounds only while power is above zero; the loop runs until
						// DestroyThis stops it or the object is destroyed.
						if	(0<PlayerDataController.GetInstance().power)	AudioManager.Instance.PlaySE("day3_3");
				}
		}
}
