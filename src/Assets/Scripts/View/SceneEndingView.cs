/*
 * Plays the ending sequence. It picks an ending type from the saved choice scores, steps through
 * that ending's pages with their music, sound, background and image prefabs, then opens the result
 * screen. Start fades out the current music and calls InitDisp, which judges the type, logs it,
 * loads the type's rows and shows page 1. ClickText advances one page once the text animation has
 * reached its start state. A missing page starts the close animation, and
 * FinishedClosePopupAnimation creates the result view with the same type. The _bgmStr, _seStr and
 * _spriteStr fields remember what is already playing or shown, so later pages do not restart
 * repeated values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class SceneEndingView : PopupFadeBaseView
{
  public Sprite[] endingSprites;
  [SerializeField]
  private int _nowPage;
  [SerializeField]
  private int _edType;
  [SerializeField]
  private GameObject _contents;
  [SerializeField]
  private GameObject _frame;
  [SerializeField]
  private Animator _textAnim;
  private List<ExcelGameData.EndingText> _edList = new List<ExcelGameData.EndingText>();
  [SerializeField]
  private string _spriteStr = "none";
  [SerializeField]
  private string _bgmStr = "none";
  [SerializeField]
  private string _seStr = "none";
  [SerializeField]
  private string _optionStr = "none";
  protected override void Awake()
  {
    base.Awake();
  }
  protected override void Start()
  {
    base.Start();
    SingletonMonoBehaviour<AudioManager>.Instance.FadeOutBGM(1f);
    this.InitDisp();
  }
  private void DispBlackLayer()
  {
    this._animScript.Play("AnimItemSearchPopupStart", 0, 0.0f);
  }
  /// <summary>
  /// Returns the first row whose page equals _nowPage; null means the ending has no more pages.
  /// </summary>
  private ExcelGameData.EndingText SearchEndingData()
  {
    foreach (ExcelGameData.EndingText endingText in this._edList)
    {
      if (endingText.page == this._nowPage)
        return endingText;
    }
    return null;
  }
  /// <summary>
  /// Sums the first and second scores over every saved day. A total of 70 or more gives the best
  /// ending if the player owns Define.FILE_DOLLS_NOTE, otherwise normal; 51 to 69 gives normal; 50
  /// or less gives bad. For example, 60 gives normal and exactly 50 gives bad.
  /// </summary>
  private void JudgeEndingType()
  {
    int totalScore = 0;
    Dictionary<int, ClassChoiceMsg> choiceMsgList = PlayerDataController.GetInstance().GetChoiceMsgList();
    foreach (KeyValuePair<int, ClassChoiceMsg> keyValuePair in choiceMsgList)
    {
      totalScore += keyValuePair.Value.firstScore;
      totalScore += keyValuePair.Value.secondScore;
    }
    Debug.Log("total score:" + totalScore);
    if (70 <= totalScore)
    {
      if (PlayerDataController.GetInstance().CheckHasFile(Define.FILE_DOLLS_NOTE))
        this._edType = Define.TYPE_ENDING_BEST;
      else
        this._edType = Define.TYPE_ENDING_NORMAL;
    }
    else if (50 < totalScore)
      this._edType = Define.TYPE_ENDING_NORMAL;
    else
      this._edType = Define.TYPE_ENDING_BAD;
  }
  private void DispContents()
  {
    this._frame.GetComponent<Button>().interactable = false;
    if (null != this._contents)
      UnityEngine.Object.Destroy(this._contents);
    ExcelGameData.EndingText edData = this.SearchEndingData();
    if (edData == null)
    {
      this.ClickCloseButton();
    }
    else
    {
      // A value of "none" keeps the current music, and a name equal to the one already playing is
      // not restarted.
      if (!this._bgmStr.Equals(edData.bgm) && !edData.bgm.Equals("none"))
      {
        SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM(edData.bgm, 1f);
        this._bgmStr = edData.bgm;
      }
      // _seStr changes only when a sound is played, so a page repeating the previous sound name
      // plays nothing.
      if (!this._seStr.Equals(edData.se) && !edData.se.Equals("none"))
      {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(edData.se, 0.0f);
        this._seStr = edData.se;
      }
      // Only the image name is compared. When it changes, the atlas named by the row is loaded,
      // the sprite is swapped and the black layer animation replays.
      if (!this._spriteStr.Equals(edData.bgImage))
      {
        this.endingSprites = Resources.LoadAll<Sprite>("Atlas/" + edData.atlasName);
        this._frame.GetComponent<Image>().sprite = Array.Find<Sprite>(this.endingSprites, sprite => sprite.name.Equals(edData.bgImage));
        this._spriteStr = edData.bgImage;
        this.DispBlackLayer();
      }
      // Only the first child whose name contains EndingImage_ is removed per page, which keeps at
      // most one image prefab from a previous page.
      foreach (Transform child in this._frame.transform)
      {
        if (child.gameObject.name.Contains("EndingImage_"))
        {
          UnityEngine.Object.Destroy(child.gameObject);
          break;
        }
      }
      if (!edData.prefabName.Equals("none"))
      {
        GameObject endingImage = this._mmc.GetPopupFactory().CreateSceneEndingImage(edData.prefabName);
        endingImage.transform.SetParent(this._frame.transform, false);
        endingImage.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        this._optionStr = edData.prefabName;
      }
      // A page whose contents are "none" still gets a text object, so _textAnim exists for
      // ClickText. That object is made transparent with its Text child hidden, and the black layer
      // animation plays.
      if (!edData.contents.Equals("none"))
      {
        this._contents = this._mmc.GetPopupFactory().CreateTextEnding();
        this._contents.transform.SetParent(this._frame.transform, false);
        this._contents.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        this._contents.GetComponent<TextRealPartView>().InitDisp(edData.contents);
        this._textAnim = this._contents.GetComponent<Animator>();
      }
      else
      {
        this._contents = this._mmc.GetPopupFactory().CreateTextEnding();
        this._contents.transform.SetParent(this._frame.transform, false);
        this._contents.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        this._contents.GetComponent<TextRealPartView>().InitDisp(edData.contents);
        this._contents.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.0f);
        this._contents.transform.FindChild("Text").gameObject.SetActive(false);
        this._textAnim = this._contents.GetComponent<Animator>();
        this.DispBlackLayer();
      }
      // Frame clicks are unblocked only after Define.END_SKIP_POSSIBLE_MSEC, which limits how fast
      // pages can be skipped.
      UniRx.Observable.Delay<Vector3>(UniRx.Observable.Return<Vector3>(this.transform.position), TimeSpan.FromMilliseconds(Define.END_SKIP_POSSIBLE_MSEC)).Subscribe<Vector3>(_ => this._frame.GetComponent<Button>().interactable = true);
    }
  }

  public void InitDisp()
  {
    this._nowPage = 1;
    this.JudgeEndingType();
    this._analytics.LogEvent(new EventHitBuilder().SetEventCategory("EVENT").SetEventAction("CLEAR").SetEventLabel("CLEAR_GAME_ED_" + this._edType.ToString()).SetEventValue(1L));
    PlayerDataController.GetInstance().sceneSt = Define.TYPE_SCENE_ENDING;
    this._edList = ExcelDataController.GetInstance().GetEndingListByType(this._edType);
    this.DispContents();
  }
  public void ClickText()
  {
    if (this._textAnim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.AnimRealPartDispTextStart"))
    {
      Debug.Log("Finish ok");
      // Sound still playing from the old page is stopped before the next page is shown.
      ++this._nowPage;
      SingletonMonoBehaviour<AudioManager>.Instance.StopSE();
      this.DispContents();
    }
    else
      Debug.Log("Finish ng");
  }
  public override void FinishedClosePopupAnimation()
  {
    base.FinishedClosePopupAnimation();
    // The result view receives the same ending type that chose this sequence's rows.
    this._mmc.CreateSceneEndingResult(this._edType);
    UnityEngine.Object.Destroy(this.gameObject);
  }
  public void FinishedDispTextAnimation()
  {
  }
  /// <summary>
  /// For the two named image objects, a sound plays, the device vibrates and the close starts. For
  /// any object, DelayLast runs 500 ms later to stop sound and show the object's BlackImage child.
  /// </summary>
  public void FinishAnimCallBack(GameObject obj)
  {
    if (obj.name.Equals("EndingImage_2"))
    {
      SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_29", 0.0f);
      MobileController.GetInstance().StartVibration();
      this.ClickCloseButton();
    }
    else if (obj.name.Equals("EndingImage_3"))
    {
      SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_14", 0.0f);
      MobileController.GetInstance().StartVibration();
      this.ClickCloseButton();
    }
    UniRx.Observable.Delay<Vector3>(UniRx.Observable.Return<Vector3>(this.transform.position), TimeSpan.FromMilliseconds(500.0)).Subscribe<Vector3>(_p => this.DelayLast(obj));
  }
  public void DelayLast(GameObject obj)
  {
    SingletonMonoBehaviour<AudioManager>.Instance.StopSE();
    obj.transform.FindChild("BlackImage").gameObject.SetActive(true);
  }
  /// <summary>
  /// Hides the text object and blocks frame clicks so that no page can advance while the slowed
  /// close animation plays.
  /// </summary>
  public override void ClickCloseButton()
  {
    if (null != this._contents)
      this._contents.SetActive(false);
    this._frame.GetComponent<Button>().interactable = false;
    this._animScript.speed = 0.1f;
    this._animScript.SetBool("isClosed", true);
    Debug.Log("is closed anim");
  }
}
