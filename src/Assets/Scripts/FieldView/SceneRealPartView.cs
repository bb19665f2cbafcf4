/*
 * Shows a day's story sequence page by page. InitDisp loads that day's text entries, starts at
 * page 1 and calls DispContents. DispContents builds a text view for the current page, changes
 * BGM, SE and background only when the page names new ones, and makes the frame button clickable
 * again 1.5 seconds later. ClickText moves to the next page, but only after the text animator has
 * reached its start state. When no entry matches the page, or skip is pressed, ClickCloseButton
 * starts the close animation, and FinishedClosePopupAnimation then hands control back to the main
 * scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ExcelGameData;
using UniRx;

public class SceneRealPartView : PopupFadeBaseView
{

		/// <summary>
		/// InitDoll searches this array for doll sprites, and DispContents replaces it with the
		/// sprites of the page's atlas whenever the background changes.
		/// </summary>
		public Sprite[] realPartSprites;
		[SerializeField]
		private	int _nowPage;	
		[SerializeField]
		private	GameObject _contents;	
		[SerializeField]
		private	GameObject _frame;	
		[SerializeField]
		private	Animator _textAnim;
		[SerializeField]
		private	GameObject _skipBtn;
		[SerializeField]
		private	GameObject _doll;
		private	List<RealPartText>	_rpList = new List<RealPartText>();
		[SerializeField]
		private	string	_spriteStr = "none";
		[SerializeField]
		private	string	_bgmStr = "none";
		[SerializeField]
		private	string	_seStr = "none";
		/// <summary>
		/// Delayed subscription that re-enables the frame button; ClickCloseButton disposes it so
		/// the frame does not become clickable after closing starts.
		/// </summary>
		private	IDisposable	_interactDelay;

		protected override void Awake()
		{
				base.Awake ();
		}

		protected override void Start ()
		{
				base.Start ();

				// The inherited animator runs at 0.3 speed here; ClickCloseButton lowers it to 0.1
				// for the close.
				_animScript.speed = 0.3f;

				InitDoll(); 
				AdfurikunManageController.GetInstance().HideAdfurikunBannerAd(0);
		}

		private	void	InitDoll()
		{
				// Day 1 uses doll_1, days 2–3 doll_2, days 4–6 doll_3 and day 7 doll_4; any other
				// day keeps the Image's current sprite, which SetNativeSize then resizes.
				switch (PlayerDataController.GetInstance().daysData)
				{
				case 1:	//マネキン（化け物に追われる前）
						_doll.GetComponent<Image>().sprite = Array.Find<Sprite>(realPartSprites,sprite => sprite.name.Equals("doll_1"));
						break;
				case 2:  //マネキン白・化け物に追われる（誤ってナイフを落とす）
				case 3:  //マネキン白・化け物に追われる（ナイフを落とさない）
						_doll.GetComponent<Image>().sprite = Array.Find<Sprite>(realPartSprites,sprite => sprite.name.Equals("doll_2"));
						break;
				case 4:  //マネキン白・追われなくなる（誤ってナイフを落とす）
				case 5:  //マネキン白・追われなくなる（ナイフを落とさない）
				case 6:  //マネキン白・追われなくなる（4日目に追われず）
						_doll.GetComponent<Image>().sprite = Array.Find<Sprite>(realPartSprites,sprite => sprite.name.Equals("doll_3"));
						break;
				case 7:  //エンディング
						_doll.GetComponent<Image>().sprite = Array.Find<Sprite>(realPartSprites,sprite => sprite.name.Equals("doll_4"));
						break;
				default:
						break;
				}
				_doll.GetComponent<Image>().SetNativeSize();
		}

		//ブラックレイヤー演出
		private	void	DispBlackLayer()
		{
				_animScript.Play ("AnimItemSearchPopupStart", 0, 0f);
		}
		
		//現在のっているページの台詞を取得
		private	RealPartText	SearchRealPartData()
		{
				// Returns the first entry whose page matches, or null when no entry has this page;
				// DispContents treats null as the end of the sequence.
				foreach	(RealPartText rpData	in	_rpList)
				{
						if	(rpData.page	==	_nowPage)
						{
								return	rpData;
						}
				}
				return	null;
		}

		//ページの台詞等を表示
		private	void	DispContents()
		{
				//インタラクトオフ
				_frame.GetComponent<Button>().interactable = false;
				// The previous page's text object is removed before a new one is built, so only
				// one is under the frame.
				if	(null	!=	_contents)      Destroy(_contents);
        		//現在のページが存在しない場合終了する
        		RealPartText	rpData = SearchRealPartData();
        		if	(null	==	rpData)
        		{
						ClickCloseButton();		//セーブ演出→シーン遷移→サウンド再生等へ
						return;
				}
				//音の取得
				if	(!_bgmStr.Equals(rpData.bgm)	&&	!rpData.bgm.Equals("none"))
				{
						AudioManager.Instance.PlayBGM(rpData.bgm,0.9f);
						_bgmStr = rpData.bgm;
				}
				if	(!_seStr.Equals(rpData.se)	&&	!rpData.se.Equals("none"))
				{
						AudioManager.Instance.PlaySE(rpData.se);
						_seStr = rpData.se;
				}

      			//画像を取得する
						if	(!_spriteStr.Equals(rpData.bgImage))
						{
                				// The atlas is loaded from Resources/Atlas by the page's
                				// atlasName, and the background sprite is looked up by bgImage
                				// inside it.
                				realPartSprites = Resources.LoadAll<Sprite>("Atlas/" + rpData.atlasName);
								//背景の設定
                				_frame.GetComponent<Image>().sprite = Array.Find<Sprite>(realPartSprites, sprite => sprite.name.Equals(rpData.bgImage));
								_spriteStr = rpData.bgImage;
								// The black-layer animation restarts from time 0 on each
								// background change.
								DispBlackLayer();
						}
						
						//台詞の実体化
						_contents = _mmc.GetPopupFactory().CreateTextRealPart();
            			_contents.transform.SetParent(_frame.transform, false);
            			_contents.transform.localPosition = new Vector3(0f, 0f, 0f);
            			_contents.GetComponent<TextRealPartView>().InitDisp(rpData.contents);
						// Taken from the new text object, so ClickText checks the animation of the
						// page now shown.
						_textAnim = _contents.GetComponent<Animator>();

						//人形の表示非表示
						if	(0!=rpData.doll)
						{
								_doll.SetActive(true);
								_contents.GetComponent<Image>().color = new Color(0,0,0,0.47f);
						}
						else
						{
								_doll.SetActive(false);
								_contents.GetComponent<Image>().color = new Color(0,0,0,0.94f);
						}
            
						//フレームのインタラクト
						_interactDelay = Observable.Return(this.transform.position).Delay(TimeSpan.FromMilliseconds(1500)).Subscribe(_ =>
								{
    									_frame.GetComponent<Button>().interactable = true;
								});
		}

		//初期化
		public	void	InitDisp(int days)
		{
				// Sets the scene state to real, loads the entries for the given day and hides skip
				// until the first page is passed; day 1 plays op_1, other days fade out the
				// current BGM.
				_nowPage = 1;
				PlayerDataController.GetInstance().sceneSt = Define.TYPE_SCENE_REAL;
				_rpList = ExcelDataController.GetInstance().GetRealPartListByDays(days);
				_skipBtn.SetActive(false);
				if	(1==days)	AudioManager.Instance.PlayBGM("op_1",0.9f);
				else			AudioManager.Instance.FadeOutBGM();
				
				DispContents();
		}
		
		//スキップボタン
		public	void	ClickSkip()
		{
				ClickCloseButton();
		}

		public	void	ClickText()
		{
				// The tap counts only while the text animator is in the AnimRealPartDispTextStart
				// state; any other state just logs it and ignores it.
				if	(true==_textAnim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.AnimRealPartDispTextStart"))
				{
						Debug.Log("Finish ok");
						AudioManager.Instance.PlaySE("common_27");
						_nowPage++;
						_skipBtn.SetActive(true);
						DispContents();
				}
				else
				{
						Debug.Log("Finish ng");
				}
		}

		public override void FinishedClosePopupAnimation ()
		{
				base.FinishedClosePopupAnimation ();
				// Destroy takes effect at the end of the frame, so the reset calls below still run
				// on this object.
				Destroy(this.gameObject);

				PlayerDataController.GetInstance().sceneSt = Define.TYPE_SCENE_DREAM;
				PlayerDataController.GetInstance().pauseSts = false;
				_mmc.umView.DispSceneDaysBegin();
				_mmc.InitMainScene();
				_mmc.umView.InitInterFace();
				
				// Frees assets from the Resources.LoadAll calls that nothing references any more.
				Resources.UnloadUnusedAssets();
		}
		
		public void	FinishedDispTextAnimation()
		{
		}
		
		public	override	void	ClickCloseButton()
		{
				// Hides the text and the skip button, cancels the pending re-enable and locks the
				// frame before the slowed close animation starts.
				AudioManager.Instance.PlaySE("common_27");
				_skipBtn.SetActive(false);
				if ( null != _contents )        _contents.SetActive (false);
				if	(null	!=	_interactDelay)	_interactDelay.Dispose();
        		_frame.GetComponent<Button>().interactable = false;
				_animScript.speed = 0.1f;
				_animScript.SetBool ("isClosed", true);
				Debug.Log ("is closed anim");
				AudioManager.Instance.FadeOutBGM();
		}
}
